using UnityEngine;
using UnityEngine.UI;

public class Panel_Conta_Facebook : MonoBehaviour {

    public Text txt_username, txt_nivel;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Only copies the two strings into the labels; nivel arrives already formatted.
    /// </summary>
    public void SetPainel(string username,string nivel)
    {
        txt_username.text = username;
        txt_nivel.text = nivel;
    }
}
