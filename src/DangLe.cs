/*
 * Shows either a login page or a bind page by activating one object tree and hiding the other; the
 * login page starts hidden, and closing destroys this whole object.
 */
using UnityEngine;

public class DangLe : MonoBehaviour {
	public GameObject m_LoginPage;
	public GameObject m_BindPage;

	// Use this for initialization
	private void Start () {
		m_LoginPage.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	private void Update () {
	
	}

	private void ShowBindPage()
	{
		m_LoginPage.SetActiveRecursively(false);
		m_BindPage.SetActiveRecursively(true);
	}

	private void CloseBindPage()
	{
		m_LoginPage.SetActiveRecursively(true);
		m_BindPage.SetActiveRecursively(false);
	}

	private void OnCloseLogin()
	{
		Destroy(gameObject);
	}

}
