/*
 * Accepts a dropped Draggable whose GameObject name equals dragObj's name. On a match it shows
 * activeObject with a brief shake, hides both the dragged object and this zone, and adds 100 to
 * the progress bar.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using DG.Tweening;

public class DropZone : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
    public string fieldname;

    public GameObject dragObj;
    public GameObject[] sprites;

    public GameObject activeObject;

    public GameObject hand;
    [Header("For 7th level")]
    int handAnimCount;
    // Use this for initialization
    public void Start()
    {

    }
    private void AnimateHand()
    {
        // Slides hand to local x 288 over 1 s, snaps it back to -827.8 and repeats, hiding the
        // hand after five passes. handAnimCount is never reset, so a later call makes only one
        // pass.
        hand.transform.DOLocalMoveX(288, 1).OnComplete(() =>
       {
           hand.transform.DOLocalMoveX(-827.8f, 0).OnComplete(() =>
          {
              handAnimCount++;
              if(handAnimCount>=5)
              {
                  hand.SetActive(false);
              }
              else
              {
                  AnimateHand();
              }
             
          });
       });
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
      
    }

    public void OnPointerExit(PointerEventData eventData)
    {
       
    }

    public void OnDrop(PointerEventData eventData)
    {
        
        Draggable d = eventData.pointerDrag.GetComponent<Draggable>();
        fieldname = d.gameObject.name;
        if (fieldname == dragObj.gameObject.name)
        {
            activeObject.SetActive(true);

            activeObject.transform.DOShakeRotation(0.1f,10,2,0);

            d.gameObject.SetActive(false);
            // Hiding this zone stops it from taking any further drops.
            this.gameObject.SetActive(false);

            FindObjectOfType<ProgressBar>().Progress(100);

        }
        
    }
    void Levelcomplete()
    {
        FindObjectOfType<GameManager>().LevelComplete();
    }
   
}
