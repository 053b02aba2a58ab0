/*
 * Stores key bindings in PlayerPrefs. Each binding is written as the name string of its KeyCode
 * under a "key_..." pref key, covering the four directions, tube, camera switch, quit and eight
 * two-key sequences.
 */
using UnityEngine;
using System;

public class YRInputKeyConfig
{
	private KeyCode up;
	private KeyCode down;
	private KeyCode left;
	private KeyCode right;

	private KeyCode tube;
	private KeyCode switchCam;
	private KeyCode quit;
	private KeyCode seq1_1;
	private KeyCode seq1_2;
	private KeyCode seq2_1;
	private KeyCode seq2_2;
	private KeyCode seq3_1;
	private KeyCode seq3_2;
	private KeyCode seq4_1;
	private KeyCode seq4_2;
	private KeyCode seq5_1;
	private KeyCode seq5_2;
	private KeyCode seq6_1;
	private KeyCode seq6_2;
	private KeyCode seq7_1;
	private KeyCode seq7_2;
	private KeyCode seq8_1;
	private KeyCode seq8_2;


	public void LoadPlayerPrefs()
	{

	}
	
	public void SavePlayerPrefs()
	{
		// Every binding is written in one pass; PlayerPrefs.Save is not called here.
		savePref("key_up", up);
		savePref("key_down", down);
		savePref("key_left", left);
		savePref("key_right", right);
		savePref("key_tube", tube);
		savePref("key_cam" , switchCam);
		savePref("key_quit", quit);
		savePref("key_seq1_1", seq1_1);
		savePref("key_seq1_2", seq1_2);
		savePref("key_seq2_1", seq2_1);
		savePref("key_seq2_2", seq2_2);
		savePref("key_seq3_1", seq3_1);
		savePref("key_seq3_2", seq3_2);
		savePref("key_seq4_1", seq4_1);
		savePref("key_seq4_2", seq4_2);
		savePref("key_seq5_1", seq5_1);
		savePref("key_seq5_2", seq5_2);
		savePref("key_seq6_1", seq6_1);
		savePref("key_seq6_2", seq6_2);
		savePref("key_seq7_1", seq7_1);
		savePref("key_seq7_2", seq7_2);
		savePref("key_seq8_1", seq8_1);
		savePref("key_seq8_2", seq8_2);
	}

	private void savePref(string keyName, KeyCode keyCode)
	{
		// Enum.GetName stores the KeyCode's name rather than its number.
		PlayerPrefs.SetString(keyName, Enum.GetName(typeof(KeyCode), keyCode));
	}
}
