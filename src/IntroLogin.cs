/*
 * Runs the first-launch login screen. On start it sends the app version to the server, and the
 * reply either opens a version panel or continues. A returning player with a saved username goes
 * straight to the Menu scene. A new player must type a name of at least 3 characters and pick an
 * element before Confirm registers them. The strings passed in each Pedido name methods of this
 * class (ReceberVersion, Continuar, Error), so renaming those methods means changing the strings
 * too. Errors appear in a text that hides itself 3 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class IntroLogin : MonoBehaviour
{
    public bool male;
    /// <summary>
    /// Set only by SelecElemento; Confirm refuses to register until it is true.
    /// </summary>
    public bool escolheu;

    public InputField username;

    public Text txt_erro;

    public GameObject chooseGenderPreto;

    public Button[] elementos;
    public RectTransform img_selec;
    /// <summary>
    /// Stays -1 until an element button is picked. After that it indexes elementos and is sent to
    /// the server as the "elemento" field.
    /// </summary>
    public int selec = -1;

    // Use this for initialization
    void Start()
    {
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // The selection highlight stays hidden until the first SelecElemento call moves it onto a
        // button.
        img_selec.gameObject.SetActive(false);

        CheckVersion();
    }

    public void CheckVersion()
    {
        WWWForm form = new WWWForm();
        // Dots become commas before sending, e.g. "1.2.3" is sent as "1,2,3". ReceberVersion turns
        // the commas back into dots before parsing.
        form.AddField("version", Application.version.Replace(".", ","));
        Server_Script.server.SetDados(new Pedido(Server_Script.CheckVersionURL, form, this, "ReceberVersion", "Error", true));
    }

    public void ReceberVersion(Dados dados)
    {
        // Versions are compared part by part, whatever the device's culture, so "1.10" is above "1.9".
        System.Version serverVersion = new System.Version(dados.dados[0, 0].Replace(",", "."));
        // Column 3 of the first reply row must be an integer string, or int.Parse throws before
        // any panel or Continue runs.
        UI_Manager.ui_manager.multi_gems = int.Parse(dados.dados[0, 3]);

        // Example: server "1,4" against app "1.3" opens the panel with false. Equal versions with
        // column 2 equal to "1" open it with true. Any other reply continues.
        if (serverVersion > new System.Version(Application.version))
        {
            UI_Manager.ui_manager.AbrirPainelVersao(false);
        }else if(int.Parse(dados.dados[0,2]) == 1)
        {
            UI_Manager.ui_manager.AbrirPainelVersao(true);
        }
        else
        {
            Continue();
        }
    }

    public void Continue()
    {
        Debug.Log(PlayerPrefs.GetString("username"));
        // A saved username skips the form: the name is copied into the field so IrParaMenu sends
        // it to the server script.
        if (PlayerPrefs.HasKey("username"))
        {
            chooseGenderPreto.SetActive(true);
            username.text = PlayerPrefs.GetString("username");
            IrParaMenu();
        }
        else
        {
            chooseGenderPreto.SetActive(false);
            // New player: only the Splash scene is unloaded, leaving this scene's name and element
            // form usable.
            SceneManager.UnloadScene("Splash");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Confirm()
    {
        if (username.text.Length < 3)
        {
            MostrarTextoErro(Lingua.lingua.GetString("nameMustHave", "Your name must have at least 3 characters."));
        }
        else if (!escolheu)
        {
            MostrarTextoErro(Lingua.lingua.GetString("mustPickElement", "You must pick a element."));
        }
        else
        {
            Som.som.confirm.Play();
            WWWForm form = new WWWForm();
            form.AddField("username", username.text);
            form.AddField("elemento", selec);

            // The server's answer is delivered to Continuar, and a failed request goes to Error.
            Server_Script.server.SetDados(new Pedido(Server_Script.RegisterNomeURL, form, this, "Continuar", "Error", false));

        }
    }

    public void Continuar(bool erro)
    {
        // A true flag from the register request is shown to the player as "user already exists".
        if (erro)
        {
            MostrarTextoErro(Lingua.lingua.GetString("userExists", "User already exists."));
        }
        else
        {
            // A successful name registration replaces any Facebook login: the facebook key is
            // deleted and the SDK is logged out. The account is also reset to defaults and marked
            // as first play.
            PlayerPrefs.SetString("username", username.text);
            PlayerPrefs.DeleteKey("facebook");
            PlayerPrefs.Save();
            Facebook_Script.facebook.LogOut();
            Conta.conta.SetDefault();
            Conta.conta.primeira = true;
            IrParaMenu();
        }
    }

    public void IrParaMenu()
    {
        // The name is handed to the server script before the scene change so requests made from
        // Menu can use it.
        Server_Script.server.username = username.text;
        SceneManager.LoadSceneAsync("Menu");
        SceneManager.UnloadScene("LoadInicio");
    }
    
    public void AlreadyFacebook()
    {
        Som.som.confirm.Play();
        Facebook_Script.facebook.AlreadyAccount();
    }

    /// <summary>
    /// The server callback when a request failed its 3 tries.
    /// </summary>
    public void Error()
    {
        MostrarTextoErro(Lingua.lingua.GetString("connectionError", "Connection error."));
    }

    public void MostrarTextoErro(string erro)
    {
        Som.som.cancel.Play();
        txt_erro.gameObject.SetActive(true);
        txt_erro.text = erro;

        // Cancelling the pending hide restarts the timer, so a second error within 3 seconds still
        // stays visible for a full 3 seconds.
        if (IsInvoking("DesativarTextoErro"))
        {
            CancelInvoke("DesativarTextoErro");
        }
        Invoke("DesativarTextoErro", 3f);
    }

    public void DesativarTextoErro()
    {
        txt_erro.gameObject.SetActive(false);
    }

    public void SelecElemento(int i)
    {
        escolheu = true;
        selec = i;
        img_selec.gameObject.SetActive(true);
        // i must be a valid index into elementos. The highlight takes that button's anchored
        // position, so both must share the same parent layout.
        img_selec.anchoredPosition = elementos[i].image.rectTransform.anchoredPosition;
    }

}
