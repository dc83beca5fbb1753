using UnityEngine;
/// <summary>
/// 系数
/// </summary>
class FixData:ComplexData {

	/// <summary>
	/// 数据总大小
	/// </summary>
	public float data;

	
	
	/// <summary>
	/// 计算数据在t时刻的值
	/// </summary>
	/// <param name="time"></param>
	/// <returns></returns>
	public override float Evaluate(float time) {
		

		// Returns the same value at every time; the time argument is ignored.
		return data;
	}
	
}
