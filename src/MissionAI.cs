/*
 * Sets up a level's players and mission briefing panel. Start activates each assigned player
 * object at its marker transform, turns on drive controls if assigned, and shows the level story
 * except on level 7. Other scripts change txtStory.text and then call ShowBriefening, which slides
 * the panel in; HideBriefening slides it out.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MissionAI : MonoBehaviour
{
    public GameObject player;
    public GameObject driver;
    public GameObject secondPlayer;
    public GameObject thirdPlayer;
    public Transform playerPosition, secondPlayerPosition, thirdPlayerPosition;

    [Header("Story Settings")]
    public Text txtStory;
    public string levelStory;
    public GameObject missionPanel;
    public GameObject panelChild;

    public GameObject driveControls;

    public int taskToDo;

    // Start is called before the first frame update
    void Start()
    {
        if (player)
        {
            player.SetActive(true);
            // The first player is only given control when a driver object is assigned.
            if (driver)
            {
                driver.SetActive(true);
                player.GetComponent<RCC_CarControllerV3>().canControl = true;
            }
            player.transform.position = playerPosition.transform.position;
            player.transform.rotation = playerPosition.transform.rotation;

        }


        if (secondPlayer)
        {
            secondPlayer.SetActive(true);
            secondPlayer.transform.position = secondPlayerPosition.transform.position;
            secondPlayer.transform.rotation = secondPlayerPosition.transform.rotation;

        }

        if (thirdPlayer)
        {
            thirdPlayer.SetActive(true);
            thirdPlayer.transform.position = thirdPlayerPosition.transform.position;
            thirdPlayer.transform.rotation = thirdPlayerPosition.transform.rotation;

        }

        if(driveControls)
        {
            driveControls.SetActive(true);
        }

        if(Preferences.Instance.Level == 7)
        {

        }
        else
        {
            ShowBriefening();
            txtStory.text = levelStory;
        }
        

    }

    public void HideBriefening()
    {
        // Time scale is reset before the tween, since DOTween's default scaled-time tweens would
        // not advance at a scale of 0.
        Time.timeScale = 1;
        panelChild.transform.DOLocalMoveY(1601f,0.5f).OnComplete(() => {
            // The panel stays active until the 0.5 s slide to y 1601 ends, so it remains visible
            // while moving out.
            missionPanel.SetActive(false);
         
        });
       
    }

    public void ShowBriefening()
    {
        missionPanel.SetActive(true);
        panelChild.transform.DOLocalMoveY(0, 0.5f);
    }
}
