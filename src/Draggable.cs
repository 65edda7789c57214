/*
 * Lets a UI image be dragged. Sprite[0] follows the pointer and, when released, slides back over
 * 0.5 s to the local position saved in Start unless rightplace is true. Its raycastTarget stays
 * off from drag start until it is back, so drop handlers under the pointer can receive the drop.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using DG.Tweening;


public class Draggable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public bool rightplace = false;
    public float speed;
    public GameObject[] Sprite;
    private Vector3 startPos;
    private Vector3 lastpos;
    bool isDragging;
    bool dragend;
    // Use this for initialization
    void Start()
    {
        rightplace = false;
        startPos = Sprite[0].transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (isDragging)
        {


        }
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        dragend = false;
        Sprite[0].transform.position = eventData.position;
        Sprite[0].GetComponent<UnityEngine.UI.Image>().raycastTarget = false;

    }

    public void OnDrag(PointerEventData eventData)
    {

        isDragging = true;
        dragend = false;
        lastpos = eventData.position;
        Sprite[0].transform.position = eventData.position;
      

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        dragend = true;
        isDragging = false;
        // rightplace is reset to false in Start and not set anywhere in this class, so the image
        // returns unless other code sets it.
        if (!rightplace)
        {
            Sprite[0].GetComponent<RectTransform>().DOAnchorPos(startPos, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
            {
                Sprite[0].GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
            });
        }
    }
    public void returntoposition(GameObject obj)
    {
        // A zero-duration tween, so obj jumps to startPos at once; unlike OnEndDrag, this leaves
        // raycastTarget unchanged.
        obj.GetComponent<RectTransform>().DOAnchorPos(startPos, 0).SetEase(Ease.Linear);


    }
    public void RemovingExtraSprites(GameObject[] gb)
    {



    }
    public void destroy(GameObject gb)
    {
        Destroy(gb);
    }
    public void scaledown(GameObject[] gb)
    {

    }
    public void Bake()
    {

    }

}
