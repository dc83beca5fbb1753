/*
 * Receives string callbacks from the native SDK and passes them on. SharedInstance finds or
 * creates one persistent controller object and hands its name to the native side through
 * PlatformCall, so callbacks reach that object by method name. Each private handler relays its
 * message, under the same method name, to every registered game object name.
 */
using UnityEngine;
using System.Collections.Generic;
public class PlatformSdkMessageController : MonoBehaviour {
	
	/// <summary>
	/// Registered receiver names, kept free of duplicates by AddMethodGameObjectName.
	/// </summary>
	List<string> mGameObjectNameList  = new List<string>();
	private static PlatformSdkMessageController mController = null;
	
	public static PlatformSdkMessageController SharedInstance() {
		if (mController == null) {
			// A controller already in the scene is reused before a new object is created.
			mController = (PlatformSdkMessageController)FindObjectOfType(typeof(PlatformSdkMessageController));
			if (mController == null) {
				GameObject obj = new GameObject("PlatformSdkMessageObj");
				mController = obj.AddComponent<PlatformSdkMessageController>();
				// Kept across scene loads so the name given to the native side stays valid.
				DontDestroyOnLoad(obj);
			}
			
			//set game object name in android java	
			Singleton<PlatformCall>.Instance.Call("SetMessageObjName",mController.gameObject.name);
		}
		return mController;
	}
	
	public void AddMethodGameObjectName(string name) {
		if(!mGameObjectNameList.Contains(name)){
			mGameObjectNameList.Add(name);
		}
		
	}
	
	public void RemoveMethodGameObjectName(string name) {
		if(mGameObjectNameList.Contains(name)){
			mGameObjectNameList.Remove(name);
		}
	}
	
	private void CallToSendMessage(string method,string message){
		for(int i=0,len=mGameObjectNameList.Count;i<len;i++){
			// Objects are looked up by name on every relay. Names that GameObject.Find does not
			// return, such as inactive objects, are skipped. DontRequireReceiver lets objects
			// without a matching handler ignore the message.
			GameObject o = GameObject.Find(mGameObjectNameList[i]);
			if(o != null){
				o.SendMessage(method,message,SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	private void onSdkInitFinish(string message){
		CallToSendMessage("onSdkInitFinish",message);
	}
	
	private void onLoginFinish(string message){
		CallToSendMessage("onLoginFinish",message);
	}
	
	private void onCancelLogin(string message){
		CallToSendMessage("onCancelLogin",message);
	}
	
	//------------------------------------------------------
	//逻辑平台的 回调接口
	private void  OnSdk2UnityLocalUser(string message){
		CallToSendMessage("OnSdk2UnityLocalUser",message);
	}
	
	private void OnSdk2UnityFriends(string message){
		CallToSendMessage("OnSdk2UnityFriends",message);
	}
	
	private void OnSdk2UnityLogout(string message){
		CallToSendMessage("OnSdk2UnityLogout",message);
	}
	
	private void OnSdk2UnityUnregister(string message){
		CallToSendMessage("OnSdk2UnityUnregister",message);
		
		//自定义平台的注销，必须手动重新启动游戏
        if (GameDefine.PingTaiType == 15)
        {
            CClientSendMessage.SendClearRole();
        }
	}
	
	private void OnSdk2UnitySendMessage(string message){
		CallToSendMessage("OnSdk2UnitySendMessage",message);
	}
	
	private void  OnSdk2UnityPostStory(string message){
		CallToSendMessage("OnSdk2UnityPostStory",message);
	}
	
	private void OnSdk2UnityDebug(string message){
		CallToSendMessage("OnSdk2UnityDebug",message);
	}
	
	
	//------------------------------------------------------
	//通信相关的错误信息
	private void OnSdk2UnityCommonError(string message){
		CallToSendMessage("OnSdk2UnityCommonError",message);
	}
	
	private void OnSdk2UnitySendMessageError(string message){
		CallToSendMessage("OnSdk2UnitySendMessageError",message);
	}
	
	private void OnSdk2UnityPostStoryError(string message){
		CallToSendMessage("OnSdk2UnityPostStoryError",message);
	}
	
	private void OnSdk2UnityFriendsError(string message){
		CallToSendMessage("OnSdk2UnityFriendsError",message);
	}
	
	private void OnSdk2UnityLogoutError(string message){
		CallToSendMessage("OnSdk2UnityLogoutError",message);
	}
	
	private void OnSdk2UnityUnregisterError(string message){
		CallToSendMessage("OnSdk2UnityUnregisterError",message);
	}	
}
