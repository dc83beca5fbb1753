/*
 * Plays a scripted conversation from the dialog table: DisplayDialog reads one row, ParseString
 * splits it into lines at '{', and Speak splits each line at '}' into a speaker id and speech.
 * SpeakStart picks the box by id (negative for the aside, zero for the player on the left,
 * positive for an NPC on the right, cached by GetMNpc), and Update reveals one more character
 * every IntervalWord milliseconds of server time. OnClick first completes a partly shown line,
 * then advances, and after the last line hides the panel, gives control back to the player and
 * calls the scene's DialogEnd.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIDialogPanel : MonoBehaviour {
	public UIDialogInfo LeftInfo;
	public UIDialogInfo RightInfo;
	public UIDialogInfo AsideInfo;
	public UISlicedSprite BackImg;
	public GameObject BackImgGObj;
	/// <summary>
	/// Milliseconds of server time between revealed characters, compared against
	/// Client.GetServerTimeMills.
	/// </summary>
	public int IntervalWord = 50;
	
	public PlayerControl CPlayer;
	public SceneControl CScene;
	
	/// <summary>
	/// Lines of the current dialog, each of the form "id}speech"; m_iIndex is the line being shown.
	/// </summary>
	private string[] m_sDialog;
	private int m_iIndex = 0;
	private Dictionary<int, ModelNpc> m_dMNpcList;
	
	/// <summary>
	/// True while characters of m_sCurrSpeak remain to be revealed; Update does nothing otherwise.
	/// </summary>
	private bool m_bDispaly = false;
	private string m_sCurrSpeak;
	/// <summary>
	/// Prefix of m_sCurrSpeak shown so far; m_iSubIndex is the next character to append.
	/// </summary>
	private string m_sCurrDisSpeak;
	private int m_iCurrId;
	private int m_iSubIndex;
	/// <summary>
	/// Server time of the last SetContent, which restarts the wait for the next character.
	/// </summary>
	private long m_lBeginTime;
	
	void Update() {
		// With IntervalWord 50 the speech "Hi!" shows "H" at once, "Hi" 50 ms later and "Hi!"
		// after another 50 ms, when m_bDispaly turns false.
		if (m_bDispaly && (Client.GetServerTimeMills() - m_lBeginTime) >= IntervalWord) {
			m_sCurrDisSpeak += m_sCurrSpeak.Substring(m_iSubIndex++, 1);
			SetContent(m_sCurrDisSpeak);
			if (m_iSubIndex >= m_sCurrSpeak.Length) {
				m_bDispaly = false;
			}
		}
	}
	
	/// <summary>
	/// Routes text to the box for the current speaker id and resets m_lBeginTime, so each call
	/// restarts the reveal interval.
	/// </summary>
	public void SetContent(string content) {
		// A negative id falls through to RightInfo when AsideInfo is unassigned.
		if (m_iCurrId < 0 && AsideInfo != null) {
			AsideInfo.SetContent(content);
		}else if (m_iCurrId == 0) {
			LeftInfo.SetContent(content);
		} else {
			RightInfo.SetContent(content);
		}
		m_lBeginTime = Client.GetServerTimeMills();
	}
	
	void OnClick() {
		// A click during a reveal shows the whole line at once; only the following click moves on.
		if (m_sCurrDisSpeak != null && m_sCurrDisSpeak.Length < m_sCurrSpeak.Length) {
			m_sCurrDisSpeak = m_sCurrSpeak;
			SetContent(m_sCurrSpeak);
			m_bDispaly = false;
		} else if (m_sDialog != null && (m_iIndex + 1) < m_sDialog.Length) {
			m_iIndex++;
			Speak(m_sDialog[m_iIndex]);
		} else {
			Visible = false;
			if (CPlayer != null) {
				CPlayer.SwitchPlayerOperator(true);
			}
			if (CScene != null) {
				CScene.DialogEnd();
			}
		}
	}
	
	/// <summary>
	/// Ids of zero or below are ignored; the "Dialog" column of row id is read, and an empty or
	/// missing value leaves the panel as it was.
	/// </summary>
	public void DisplayDialog(int id) {
		if (id > 0 && CDataMgr.Dialog != null) {
			m_sDialog = null;
			int column = 0;
			string value = string.Empty;
			if (CDataMgr.Dialog != null && CDataMgr.Dialog.GetFieldByName("Dialog", out column)) {
				WDBSheetLine line = CDataMgr.Dialog.GetData(id);
				if (line != null) {
					value = line.GetData<string>(column);
				}
			}
			if (value != null && value != string.Empty) {
				ParseString(value);
				if (m_sDialog != null && m_sDialog.Length > 0) {
					gameObject.active = true;
					if (CPlayer == null) {
						// Without an assigned PlayerControl it is taken from the scene's main
						// object, so CScene must be set here.
						CPlayer = CScene.MainObject.GObject.GetComponent<PlayerControl>();
					}
					if (CPlayer != null) {
						CPlayer.SwitchPlayerOperator(false);
					}
					if (CScene != null) {
						// Player input stays off and the scene paused until OnClick runs past the
						// last line and calls DialogEnd.
						CScene.Pause();
					}
					m_iIndex = 0;
					Visible = true;
					Speak(m_sDialog[m_iIndex]);
				}
			}
		}
	}
	
	/// <summary>
	/// For example "3}:Hello" gives speaker 3 and the speech "Hello"; a leading ':' or fullwidth
	/// '：' is removed.
	/// </summary>
	public void Speak(string speak) {
		if (speak != null && speak != string.Empty) {
			// Drops one trailing newline or NUL character.
			if (speak.EndsWith("\n") || speak.EndsWith("\0")) {
				speak = speak.Substring(0, speak.Length - 1);
			}
			// A line without '}' is skipped, text after a second '}' is dropped, and a non-numeric
			// id makes Convert.ToInt32 throw.
			string[] parts = speak.Split('}');
			if (parts != null && parts.Length >= 2) {
				m_iCurrId = Convert.ToInt32(parts[0]);
				m_sCurrSpeak = parts[1];
				if (m_sCurrSpeak.StartsWith(":") || m_sCurrSpeak.StartsWith("：")) {
					m_sCurrSpeak = m_sCurrSpeak.Substring(1, m_sCurrSpeak.Length - 1);
				}
				SpeakStart(m_iCurrId, m_sCurrSpeak);
			}
		}
	}
	
	/// <summary>
	/// Replaces "#name#" with the role name, shows the first character in the box chosen by id, and
	/// arms Update for the rest.
	/// </summary>
	public void SpeakStart(int id, string speak) {
		if (speak == null || speak == string.Empty) {
			return;
		}
		m_sCurrSpeak = speak.Replace("#name#", Client.ClientRole.name);
		m_iSubIndex = 0;
		m_sCurrDisSpeak = m_sCurrSpeak.Substring(m_iSubIndex, 1);
		// Negative id is narration: both speaker boxes and the backdrop are hidden and only
		// AsideInfo shows.
		if (id < 0) {
			if (LeftInfo != null) {
				LeftInfo.Visible = false;
			}
			if (RightInfo != null) {
				RightInfo.Visible = false;
			}
			if (BackImgGObj != null) {
				BackImgGObj.SetActiveRecursively(false);
			}
			if (BackImg != null) {
				BackImg.gameObject.SetActiveRecursively(false);
			}
			if (AsideInfo != null) {
				AsideInfo.Visible = true;
				SetContent(m_sCurrDisSpeak);
			}
		} else if (id == 0) {
			if (AsideInfo != null) {
				AsideInfo.Visible = false;
			}
			if (RightInfo != null) {
				RightInfo.Visible = false;
			}
			if (BackImgGObj != null) {
				BackImgGObj.SetActiveRecursively(true);
			}
			if (BackImg != null) {
				BackImg.gameObject.SetActiveRecursively(true);
			}
			if (LeftInfo != null) {
				LeftInfo.Visible = true;
				LeftInfo.SetName(Client.ClientRole.name);
				LeftInfo.SetHeadImg(CScene.MainObject.CMove.Data.Image);
				LeftInfo.HeadImg.gameObject.SetActiveRecursively(true);
				// An image name of "-1" or "0" hides the head picture.
				if (CScene.MainObject.CMove.Data.Image == "-1" || CScene.MainObject.CMove.Data.Image == "0") {
					LeftInfo.HeadImg.gameObject.SetActiveRecursively(false);
				}
				SetContent(m_sCurrDisSpeak);
			} 
		}  else {
			if (AsideInfo != null) {
				AsideInfo.Visible = false;
			}
			if (LeftInfo != null) {
				LeftInfo.Visible = false;
			}
			if (BackImgGObj != null) {
				BackImgGObj.SetActiveRecursively(true);
			}
			if (BackImg != null) {
				BackImg.gameObject.SetActiveRecursively(true);
			}
			if (RightInfo != null) {
				// Positive id is an NPC; if GetMNpc finds none, the right box keeps its previous
				// name and picture.
				ModelNpc npc = GetMNpc(id);
				RightInfo.Visible = true;
				if (npc != null) {
					RightInfo.SetName(npc.Name);
					RightInfo.SetHeadImg(npc.Image_2);
					RightInfo.HeadImg.gameObject.SetActiveRecursively(true);
					if (npc.Image_2 == "-1" || npc.Image_2 == "0") {
						RightInfo.HeadImg.gameObject.SetActiveRecursively(false);
					}
				}
				SetContent(m_sCurrDisSpeak);
			}
		}
		// Counts the first character as shown, so a one-character speech leaves m_bDispaly false
		// and Update never appends.
		m_iSubIndex ++;
		m_bDispaly = m_iSubIndex < m_sCurrSpeak.Length;
	}
	
	/// <summary>
	/// Removes every "#Paragraph" marker and one leading '{', then splits at '{'; "{0}Hi{5}Yo"
	/// gives "0}Hi" and "5}Yo". Values shorter than two characters leave m_sDialog unchanged.
	/// </summary>
	public void ParseString(string value) {
		if (value != null && value.Length > 1) { 
			value = value.Replace("#Paragraph", string.Empty);
			if (value.StartsWith("{")) {
				value = value.Substring(1, value.Length - 1);
			}
			m_sDialog = value.Split("{"[0]);
		}
	}
	
	/// <summary>
	/// Builds the NPC model from the NPC table on first use and caches it by id; a missing row
	/// returns null and is looked up again next time.
	/// </summary>
	private ModelNpc GetMNpc(int id) {
		if (m_dMNpcList != null && m_dMNpcList.ContainsKey(id)) {
			return m_dMNpcList[id];
		}
		if (id > 0 && CDataMgr.NPC != null) {
			if (m_dMNpcList == null) {
				m_dMNpcList = new Dictionary<int, ModelNpc>();
			}
			WDBSheetLine line = CDataMgr.NPC.GetData(id);
			if (line != null) {
				ModelNpc npc = new ModelNpc();
				npc.LoadConfig(CDataMgr.NPC, line);
				m_dMNpcList.Add(id, npc);
				return npc;
			}
		}
		return null;
	}
	
	public bool Visible {
		get { return gameObject.active; }
		set {
			if (value != gameObject.active)
			{
				gameObject.SetActiveRecursively(value);
			}
		}
	}
	
	/// <summary>
	/// Destroys the child boxes, backdrop and panel, clears the head textures and drops all
	/// references, so the panel cannot be reused.
	/// </summary>
	public void DestroyAll() {
		if (LeftInfo != null) {
			Destroy(LeftInfo.gameObject);
			if (LeftInfo.HeadImg.material.mainTexture != null) {
				LeftInfo.HeadImg.material.mainTexture = null;
			}
			LeftInfo = null;
		}
		if (RightInfo != null) {
			if (RightInfo.HeadImg.material.mainTexture != null) {
				RightInfo.HeadImg.material.mainTexture = null;
			}
			Destroy(RightInfo.gameObject);
			RightInfo = null;
		}
		if (AsideInfo != null) {
			Destroy(AsideInfo.gameObject);
			AsideInfo = null;
		}
		if (BackImg != null) {
			Destroy(BackImg.gameObject);
			BackImg = null;
		}
		if (BackImgGObj != null) {
			Destroy(BackImgGObj);
			BackImgGObj = null;
		}
		if (CPlayer != null) {
			CPlayer = null;
		}
		if (CScene != null) {
			CScene = null;
		}
		if (m_sDialog != null) {
			m_sDialog = null;
		}
		if (m_dMNpcList != null) {
			m_dMNpcList.Clear();
			m_dMNpcList = null;
		}
		Destroy(gameObject);
	}
    /// <summary>
    /// Disabling the object destroys it, so hiding the panel through Visible also ends its life.
    /// </summary>
    void OnDisable()
    {
        Destroy(gameObject);
    }
}
