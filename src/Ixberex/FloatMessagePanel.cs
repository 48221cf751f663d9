using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Floating texts: each message is a copy of the text template that moves from its start to
    /// its end position over m_FloatTime seconds, then goes away.
    /// </summary>
    public class FloatMessagePanel : AbstractPanel
    {
        [SerializeField]
        private Text m_TextTemplate;
        [SerializeField]
        private float m_FloatTime;

        public void PlayFloatMessage(string content, Vector3 startPos, Vector3 endPos)
        {
            GameObject item = Instantiate(m_TextTemplate.gameObject, transform);
            item.SetActive(true);
            item.GetComponent<Text>().text = content;
            item.transform.localPosition = startPos;
            new ProcessFunction(0, 0, 1, m_FloatTime, (lerp) =>
            {
                item.transform.localPosition = Vector3.Lerp(startPos, endPos, lerp);
            }, () =>
            {
                Destroy(item);
            });
        }
    }
}
