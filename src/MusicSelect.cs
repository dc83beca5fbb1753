using UnityEngine;

public class MusicSelect : MonoBehaviour 
{

		public string BackClipStr;
	
		/// <summary>
		/// Never assigned here, so it stays null.
		/// </summary>
		private BackMusic m_BackMusic;
		
		// Use this for initialization
		void Start () 
		{
		}
	
	
}
