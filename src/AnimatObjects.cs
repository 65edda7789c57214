/*
 * Starts endless DOTween loops, chosen by public flags in Start: swapping this object's material,
 * fading its colour, pulsing the scale of animateArea and raising animateObject. Each loop
 * restarts itself from its innermost OnComplete callback, so it keeps running after Start. Only
 * the material swap checks its flag again on each cycle.
 */
using DG.Tweening;
using UnityEngine;

public class AnimatObjects : MonoBehaviour
{
    public bool fade;
    MeshRenderer blinkObject;
    public Material mat1;
    public Material mat2;
    [Header("Only use for blinking objects")]
    public bool blinking = true;
    float xValue = 1 , zValue = 1, yValue = 1;
    [Header("Only use for animate Area")]
    public bool animatPointingArea;
    public GameObject anayEmptyGameObject;
    public GameObject animateArea;
    public float animateValue = 0.8f;
    [Header("Animate Object up and down")]
    public bool animatUpDown;
    public GameObject animateObject;
    public float moveValue = 0.44f;
    void Start()
    {
        // The base scale and the renderer are read before the effects start, so the blink keeps
        // the real scale.
        xValue = this.gameObject.transform.localScale.x;
        zValue = this.gameObject.transform.localScale.z;
        yValue = this.gameObject.transform.localScale.y;
        blinkObject = this.gameObject.GetComponent<MeshRenderer>();
        if(blinking)
        {
            BlinkingObject();
        }
        if(fade)
        {
            BlinkingObject1();
        }
        if(animatPointingArea)
        {
            PointingArea();
        }
        if(animatUpDown)
        {
            AnimateUpDown();
        }
       
    }

    public void BlinkingObject()
    {
       // Clearing blinking ends the loop at the start of its next cycle. Tweens already running
       // still finish, so mat1 is the last material set.
       if(!blinking)
        {
            return;
        }
        // Both tweens target the scale read in Start, so the size never changes. Each tween acts
        // only as a 0.2 s wait, which shows mat2 and then mat1 for 0.2 s each.
        this.gameObject.transform.DOScale(new Vector3(xValue,yValue,zValue), 0.2f).OnComplete(() =>
        {
            blinkObject.material = mat2;
            this.gameObject.transform.DOScale(new Vector3(xValue, yValue, zValue), 0.2f).OnComplete(() =>
            {
                blinkObject.material = mat1;
                BlinkingObject();
            });
        });
    }
    public void BlinkingObject1()
    {
      
        this.gameObject.GetComponent<MeshRenderer>().material.DOColor(Color.red, 0.5f).OnComplete(() =>
        {
            this.gameObject.GetComponent<MeshRenderer>().material.DOColor(Color.green, 0.5f).OnComplete(() =>
            {
                BlinkingObject1();
            });
        });
    }
    void PointingArea()
    {
        // Scales uniformly to 1 and then to animateValue, 0.2 s each; with the default 0.8 the
        // area pulses between full and 80% size.
        animateArea.transform.DOScale(1, 0.2f).OnComplete(() =>
        {
            animateArea.transform.DOScale(animateValue, 0.2f).OnComplete(() =>
            {
                PointingArea();
            });
        });
    }

    void AnimateUpDown()
    {
        animateObject.transform.DOLocalMoveY(moveValue, 1.5f).OnComplete(() =>
        {
            // The return to local y 0 is a zero-duration tween, so the object jumps back down and
            // then rises again over 1.5 s instead of easing down.
            animateObject.transform.DOLocalMoveY(0, 0).OnComplete(() =>
            {
                AnimateUpDown();
            });
        });
    }
    
}
