using UnityEngine;
/// <summary>
/// 表示时间线上的点数值， 通过插值计算，得到精确的数值
/// </summary>
class OneTimePoint {
	
	
}
