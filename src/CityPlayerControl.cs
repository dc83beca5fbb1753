/*
 * Sets the sibling MoveControl's default action to stand1 in Awake, makes it stand in Start and
 * forwards move requests; Awake requires that component.
 */
using UnityEngine;

public class CityPlayerControl : MonoBehaviour {
	
		private MoveControl m_MoveControl;

		void Awake()
		{
				m_MoveControl = this.GetComponent<MoveControl>();
				
				m_MoveControl.ActionControl.DefaultAction = "stand1";
				
				
		}
		
		// Use this for initialization
		void Start () 
		{
				m_MoveControl.Stand();
		}
		
		#region Move();
		public void PlayerMove(Vector3 vDir,bool bSendMsg)
		{
					m_MoveControl.BeginMove(0 , null , vDir , null);
		}
		
		public void DestoryAll ()
		{
				if (m_MoveControl != null)
						m_MoveControl = null;
		}
		#endregion
}
