/*
 * Blinks the attached sprite and text by tweening both alphas from 1 to 0 over 0.5 s and back in
 * yoyo loops. Awake starts a blink that never ends.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class ModuleOfflineShine : MonoBehaviour
{
    SpriteRenderer render;
    [SerializeField]
    public TextMeshPro txtMesh;

    private Tweener m_tweener;

    private void Awake()
    {
        ResetDoTweenTime();
    }

    public void ResetDoTweenTime(int cnt=-1)
    {
        if (m_tweener != null)
        {
            // An endless blink asked to restart endlessly is left running. Any other call
            // completes and kills the old tween, then starts one with cnt loops.
            if (cnt == -1 && m_tweener.Loops()==-1)
            {
                return;
            }
            m_tweener.Complete();
            m_tweener.SetAutoKill(false);
            m_tweener.Kill(false);
            m_tweener = null;
            Debug.Log("释放成功");
        }
        StartAnimation(cnt);
    }

    void StartAnimation(int cnt)
    {
        render = transform.GetComponent<SpriteRenderer>();

        m_tweener = DOTween.To(delegate (float x)
        {
            Color _col = render.color;
            _col.a = x;
            render.color = _col;
            txtMesh.alpha = x;

        }, 1, 0, 0.5f)
        .SetEase(Ease.Linear)
        .SetLoops(cnt, LoopType.Yoyo);

    }
}
