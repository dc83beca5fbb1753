/*
 * At start, finds the assigned entrance button among the sibling button controller's entries,
 * enables or disables it from a platform flag, then asks that controller to refresh.
 */
using UnityEngine;

public class GameHallEntranceController : MonoBehaviour {

	public GameObject kakaoFriendEntrance ;
	// Use this for initialization
	void Start () {
		MainFunctionButtonController controller = GetComponent<MainFunctionButtonController>() ;
		if(controller != null) {
			bool foundIt = false ;
			for(int i = 0 , max = controller.btn_objects.Length;i < max;++i) {
				MainButtonObject btnObject = controller.btn_objects[i] ;
				if(btnObject.btn != null && btnObject.btn == kakaoFriendEntrance) {
					if(PlatformLogicManager.SharedManager().CallGetField<bool>("isShowKakaoAtMainScene")) {
						btnObject.enable = true ;
					}
					else {
						btnObject.enable = false ;
					}
					foundIt = true ;
					break ;
				}
			}
			// Refresh is requested only when a matching entry was updated; otherwise the
			// controller is left untouched.
			if(foundIt) {
				controller.refreshNow = true ;
			}
		}
	}

}
