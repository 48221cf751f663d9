/*
 * Scales a UI element up while a pointer is held on it and back to its normal scale on release,
 * each over 0.07 seconds with DOTween.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace SydaTia.Game
{
    public class PopBtn : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
    {
        [SerializeField]
        Vector3 m_ClickDownScale = new Vector3(1.2f, 1.2f, 1.2f);

        [SerializeField]
        Vector3 m_NormalScale = Vector3.one;

        float m_ScaleTime = 0.07f;

        public void OnPointerDown(PointerEventData eventData)
        {
            // Killing running tweens first stops a press tween and a release tween from running on
            // the same transform at once.
            transform.DOKill();
            transform.DOScale(m_ClickDownScale, m_ScaleTime);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            transform.DOKill();
            transform.DOScale(m_NormalScale, m_ScaleTime);
        }
    }
}
