/*
 * Shows or hides a car display. The background and time text turn white or fully transparent, and
 * the car object is activated to match.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
	public class HideCarCtrller : MonoBehaviour {

		public Image imgBG;

		public Text txtTime;

		public GameObject objCar;

		public void SetState(bool state)
		{
			imgBG.color = state ? Color.white : Color.clear;
			txtTime.color = state ? Color.white : Color.clear;
			objCar.SetActive(state);

		}
	}
}
