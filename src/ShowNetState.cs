/*
 * Pings a server either once or repeatedly and reports each round-trip time through OnPingEvent.
 * The repeating mode also keeps the latest time and a running average.
 */
using UnityEngine;
using System.Collections;


public class ShowNetState : MonoBehaviour
{
		public delegate	void	OnPing (int time);

		public	OnPing	OnPingEvent;	

		private	int m_PingTime;
		private	int m_avrPingTime;
		void	Start ()
		{

	
		}

		public int pingtime {
				get {
						return	m_PingTime;
				}
		}

		public void	Ping (string server , float invTime)
		{

		     StartCoroutine(StartPing(server , invTime));
	
		}

		public void Ping(string server)
		{
				StartCoroutine (PingOneTime(server));
		}

		/// <summary>
		/// A single ping only raises the event and does not update m_PingTime or the average.
		/// </summary>
		private IEnumerator  PingOneTime(string server)
		{

			Ping oPing = new Ping (server);
			while (!oPing.isDone)
				yield return 1;
			if (OnPingEvent != null) {
					OnPingEvent (oPing.time);
			}

	}
IEnumerator  StartPing(string server,float invTime)
	    {
	        while (true)
	        {
				Ping oPing = new Ping(server);
				while (!oPing.isDone)
					yield return 1;
				m_PingTime = oPing.time;
				// Each sample is averaged with the previous average, starting from 0. Samples of
				// 100 and then 60 give 50 and then 55.
				m_avrPingTime = (m_avrPingTime + m_PingTime) / 2;
	            if (OnPingEvent != null)
	               OnPingEvent(m_PingTime);
		 //	每间隔多久检查一次网络
	            yield return new WaitForSeconds(invTime);
	
	        }
	
	
	    }

		private void StopPing ()
		{
				StopCoroutine ("StartPing");

		}
		void OnDestroy ()
		{
				StopPing ();
		}
}
