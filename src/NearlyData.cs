using UnityEngine;

/// <summary>
/// 范围数值， 用于移动特效，比如飞入特效，会有一个距离范围
/// </summary>
class NearlyData :ComplexData{

}
