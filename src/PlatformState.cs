/*
 * Wraps the Android bridge singleton returned by a static sharedInstance call. Each public method
 * forwards its strings to the Java method named in BridgeUtil.
 */
using UnityEngine;

public class PlatformState {
	
	private AndroidJavaObject javaObject_;
	
	public PlatformState (){
		// The class handle is disposed after the static call, while the returned instance is kept
		// in javaObject_ for all later calls.
		using( AndroidJavaClass javaClass = new AndroidJavaClass( "kings.sword.excalibur.UnityAndroidBridge")) {
			javaObject_ = javaClass.CallStatic<AndroidJavaObject>("sharedInstance");
		}
	}
	
	private void SendMessageToSdk(string funName,params string[] values){
		javaObject_.Call(funName,values);
	}
	
	
	public void SetMessageObjName(string objName){
		SendMessageToSdk(BridgeUtil.Unity2SdkSetMessageObjName,objName);
	}
	
	public void U3dInit(){
		SendMessageToSdk(BridgeUtil.Unity2SdkInit);
	}
	
	public void U3dLogin(){
		SendMessageToSdk(BridgeUtil.Unity2SdkLogin);
	}
	
	public void U3dInitInappBilling(string uid, string productIdList) 
	{
		SendMessageToSdk(BridgeUtil.Unity2SdkInitBilling,uid,productIdList);
	}
	
	public void U3dBuy(string pid, string gross, string redcount, string customData, string unuse2, string unuse3, string unuse4) 
	{
		// Only pid, gross, redcount and customData are forwarded. The last three parameters are
		// not sent.
		SendMessageToSdk(BridgeUtil.Unity2SdkBuy, pid, gross, redcount, customData);
	}
	
	public void U3dLogout(){
		SendMessageToSdk(BridgeUtil.Unity2SdkLogout);
	}
	
	// The Kakao platform's name for the same SDK log-out.
	public void U3dLoginOut(){
		U3dLogout();
	}
	
	public void U3dSetKakaoMessageObjName(string objName){
		SendMessageToSdk(BridgeUtil.Unity2SdkSetKakaoMessageObjName,objName);
	}
	
	public void U3dInitServer(string serverId){
		SendMessageToSdk(BridgeUtil.Unity2SdkInitServer,serverId);
	}
	
	public void U3dCreateRole(string serverId){
		SendMessageToSdk(BridgeUtil.Unity2SdkCreateRole,serverId);
	}
	
	public void U3dEnterGame(string serverId){
		SendMessageToSdk(BridgeUtil.Unity2SdkEnterGame,serverId);
	}
	
	public void U3dUnregister(){
		SendMessageToSdk(BridgeUtil.Unity2SdkUnregister);
	}
	
	public string GetBBSURL(){
		// Returns the string from the Java call. The single argument passed is an array holding
		// one empty string array.
		return javaObject_.Call<string>(BridgeUtil.Unity2SdkGetBBSURL,new object[]{ new string[0] });
	}
	
	public void EnterBBS(){
		SendMessageToSdk(BridgeUtil.Unity2SdkEnterBBS);
	}
	
	public void U3dUserCenter(){
		SendMessageToSdk(BridgeUtil.Unity2SdkUserCenter);
	}
	
	public void U3dRegister(string account, string password){
		SendMessageToSdk(BridgeUtil.Unity2SdkRegister,account,password);
	}
}
