/*
 * Names of the methods PlatformState calls on the Android bridge object. Java methods are looked
 * up by name when each call is made, so every string must match a public method on the Java side.
 * Unity2SdkGetBBSURL is the only one called for a return value.
 */
using UnityEngine;

public static class BridgeUtil  {
	
	public  static readonly string Unity2SdkSetMessageObjName = "unity2SdkSetMessageObjName";
	
	public  static readonly string Unity2SdkInit = "unity2SdkInit";
	
	public  static readonly string Unity2SdkLogin = "unity2SdkLogin";
	
	public static readonly string Unity2SdkLogout = "unity2SdkLogout";

	public static readonly string Unity2SdkBuy = "unity2SdkBuy";
	
	public static readonly string Unity2SdkInitBilling = "unity2SdkInitBilling";
	
	public static readonly string Unity2SdkSetKakaoMessageObjName = "unity2SdkSetKakaoMessageObjName";
	
	public static readonly string Unity2SdkInitServer = "unity2SdkInitServer";
	
	public static readonly string Unity2SdkCreateRole = "unity2SdkCreateRole";
	
	public static readonly string Unity2SdkEnterGame = "unity2SdkEnterGame";
	
	public static readonly string Unity2SdkUnregister = "unity2SdkUnregister";
	
	public static readonly string Unity2SdkGetBBSURL = "unity2SdkGetBBSURL";
	
	public static readonly string Unity2SdkEnterBBS = "unity2SdkEnterBBS";
	
	public static readonly string Unity2SdkUserCenter = "unity2SdkUserCenter";
	
	public static readonly string Unity2SdkRegister = "unity2SdkRegister";
}
