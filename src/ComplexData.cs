using UnityEngine;
/// <summary>
/// 复合属性的值，用于制造一些随机性的时间线动画
/// </summary>
class ComplexData{
	
	/// <summary>
	///  计算时间点
	/// </summary>
	/// <param name="time">当前时间</param>
	/// <returns>计算结果</returns>
	public virtual float Evaluate(float time){
		
		
		// Base value is always 0; subclasses override to supply real values.
		return 0;
	}
	
	
}
