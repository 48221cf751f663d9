/*
 * Shows a button's cooldown as a radial mask and a countdown number, and reports whether the
 * button is still cooling down.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class BtnCDCtrller : MonoBehaviour 
	{
	    [SerializeField]
        private Image _imgMask;
	    [SerializeField]
        private Text _txtCd;

        private bool _bInCD;
        public bool IsBtnInCD
        {
            get
            {
                return _bInCD;
            }
        }

        private void Awake()
        {
            _bInCD = false;
        }

        public void SetCd(int total, int current)
	    {
            // A finished cooldown hides both overlays; any other value shows them.
            if (current == total)
            {
                _imgMask.gameObject.SetActive(false);
                _txtCd.gameObject.SetActive(false);
                _bInCD = false;
            }
            else
            {
                // Fill and label both use the remaining amount: total 10 and current 4 give a fill
                // of 0.6 and the text "6".
                var p = (total - current)*1.0f/total;
                _imgMask.fillAmount = p;
                _txtCd.text = (total - current).ToString();
                _imgMask.gameObject.SetActive(true);
                _txtCd.gameObject.SetActive(true);
                _bInCD = true;
            }
	    }
	}
}
