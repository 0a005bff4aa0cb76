/*
 * Makes a SpriteRenderer, with an optional label, act as a button driven by Unity's mouse events
 * on this object. AddListener folds callbacks into one multicast delegate that OnMouseUpAsButton
 * invokes, so callbacks fire only when press and release both happen over this object. With
 * isTransScale set, Start records the normal scales, and hover, press and release start fresh
 * DOTween sequences that scale and recolour the sprite and text. Without it, colours and scales
 * stay fixed and only the callbacks work.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using System;

//基于SpriteRender的可点击对象
public class SpriteBtn : MonoBehaviour {

    public SpriteRenderer sprite;
    Vector2 sp_normalScale;

    public TextMeshPro text;
    Vector2 text_normalScale;
    public Color color_Normal = Color.white;
    public Color color_Highlight = Color.white;
    public Color color_Pressed = Color.white;
    public Color color_Disable = Color.white;

    Delegate del;

    //鼠标触发时放大按钮
    Sequence seq;

    public bool isTransScale;
    const float transSpeed = 0.2f;
    /// <summary>
    /// Target uniform scales for hover/release and for press; left at 0 they default in Start to
    /// localScale.x × localScale.y, so a sprite scaled (2, 3) gets 6 for both.
    /// </summary>
    public float maxScale;
    public float minScale;

    /// <summary>
    /// Tracks whether the pointer is over the object, so a release outside does not bring back the
    /// hover look.
    /// </summary>
    private bool bEnter;

    // Use this for initialization
    void Start () {

        if (isTransScale)
        {
            // A sequence takes no more tweens once it has started, so each hover or press below
            // plays in a new one.
            seq = DOTween.Sequence();
            //btn sprite
            if (sprite != null)
            {
                sp_normalScale = sprite.transform.localScale;
                if (maxScale == 0)
                    maxScale = sprite.transform.localScale.x * sprite.transform.localScale.y;
                if (minScale == 0)
                    minScale = sprite.transform.localScale.x * sprite.transform.localScale.y;

                sprite.color = color_Normal;
            }

            //btn text
            if (text != null)
            {
                text_normalScale = text.transform.localScale;
            }
        }
	}

    private void OnDestroy()
    {
        // Dropping the delegate releases the references to the listeners' targets.
        del = null;
    }

    //点击按钮
    private void OnMouseUpAsButton()
    {
        if (del != null)
        {
            del.DynamicInvoke();
        }
    }

    private void OnMouseEnter()
    {
        bEnter = true;
        if (isTransScale)
        {
            seq = DOTween.Sequence();
            if (sprite != null)
            {
                // DOScale with a float sets all three axes, so a non-uniform sprite turns uniform
                // at maxScale; the text tween is inserted at time 0 so both scale together.
                seq.Append(sprite.transform.DOScale(maxScale, transSpeed).SetEase(Ease.Linear));
                sprite.color = color_Highlight;
            }
            if (text != null)
            {
                seq.Insert(0,text.transform.DOScale(maxScale, transSpeed).SetEase(Ease.Linear));
                text.color = color_Highlight;
            }
        }

    }


    private void OnMouseExit()
    {
        bEnter = false;
        if (isTransScale)
        {
            seq = DOTween.Sequence();

            if (sprite != null)
            {
                // Exit scales back to the vectors recorded in Start, so the original per-axis
                // proportions return.
                seq.Append(sprite.transform.DOScale(sp_normalScale, transSpeed)).SetEase(Ease.Linear);
                sprite.color = color_Normal;
            }
            if (text != null)
            {
                seq.Insert(0, text.transform.DOScale(text_normalScale, transSpeed)).SetEase(Ease.Linear);
                text.color = color_Normal;
            }
        }
    }



    private void OnMouseDown()
    {
        if (isTransScale)
        {
            seq = DOTween.Sequence();
            if (sprite != null)
            {
                seq.Append(sprite.transform.DOScale(minScale, transSpeed).SetEase(Ease.Linear));
                sprite.color = color_Pressed;
            }
            if (text != null)
            {
                seq.Insert(0,text.transform.DOScale(minScale, transSpeed)).SetEase(Ease.Linear);
                text.color = color_Pressed;
            }
        }
    }

    private void OnMouseUp()
    {

        // Only a release while still hovering goes back to the hover look; releasing after leaving
        // keeps what OnMouseExit set.
        if (bEnter && isTransScale)
        {
            seq = DOTween.Sequence();
            if (sprite != null)
            {
                seq.Append(sprite.transform.DOScale(maxScale, transSpeed)).SetEase(Ease.Linear);
                sprite.color = color_Highlight;
            }
            if (text != null)
            {
                seq.Insert(0,text.transform.DOScale(maxScale, transSpeed)).SetEase(Ease.Linear);
                text.color = color_Highlight;
            }
        }
    }


    public void AddListener(Action callback)
    {
        // Null callbacks are ignored; callbacks run in the order added, and one added twice runs
        // twice.
        if (callback == null) return;
        if (del == null)
            del = callback;
        else
            del = Delegate.Combine(del, callback);
    }
}
