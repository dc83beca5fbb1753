/*
 * Dialog component whose kill-off, refresh and select handlers have empty bodies.
 */
using UnityEngine;

public class SoulDialog : MonoBehaviour {
		
		private int icount = 0;

		private void OnKillOff() {
		}

		private void OnRefresh() {
		}

		private void OnSelect() {
		}
}
