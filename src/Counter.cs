/*
 * Counts finished tasks and moves the player to the next vehicle. Counting adds 100 to the
 * progress bar and, on every count except the fourth, flashes the screen and runs NextTask 1.5 s
 * later. NextTask hands over to the trailer on count 2 and otherwise to the vehicle whose index
 * equals the count.
 */
using UnityEngine;

public class Counter : MonoBehaviour {

    public int count;
    public GameObject[] fireMachines;
    public GameObject[] positions;
    public GameObject loading;
    public GameObject unloading;
    public GameObject trailer;
    public GameObject position;
    public GameObject arrows;
    public void Counting()
    {
        count++;
        FindObjectOfType<ProgressBar>().Progress(100);
        // On the fourth task only the progress bar moves; no next task follows.
        if (count == 4)
        {
            return;            
        }
        FindObjectOfType<GameManager>().BlinkingScreen();
        Invoke("NextTask", 1.5f);
    }

    void NextTask()
    {

        if(count == 2)
        {
            loading.SetActive(false);
            trailer.SetActive(true);
            trailer.transform.position = position.transform.position;
            trailer.transform.rotation = position.transform.rotation;
            FindObjectOfType<com.ootii.Cameras.CameraController>().Anchor = trailer.transform;
            FindObjectOfType<MissionAI>().txtStory.text = "Drive Trailer to the destination";
            FindObjectOfType<MissionAI>().ShowBriefening();
            arrows.SetActive(true);




        }
        else
        {
            // The entry at index count gets its position marker, the camera anchor and control,
            // and every other index is disabled. For example, count 1 enables positions[1] and
            // fireMachines[1]. fireMachines needs at least as many entries as positions.
            for (int i = 0; i <= positions.Length - 1; i++)
            {

                if (i == count)
                {
                    positions[i].SetActive(true);
                    FindObjectOfType<com.ootii.Cameras.CameraController>().Anchor = fireMachines[i].transform;
                    fireMachines[i].GetComponent<RCC_CarControllerV3>().canControl = true;


                }
                else
                {
                    positions[i].gameObject.SetActive(false);
                    fireMachines[i].GetComponent<RCC_CarControllerV3>().canControl = false;
                }
            }
            FindObjectOfType<MissionAI>().txtStory.text = "Drive and park on the position given to you";
            FindObjectOfType<MissionAI>().ShowBriefening();
        }
        
       
    }
   
   
	
}
