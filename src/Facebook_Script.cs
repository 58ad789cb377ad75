using UnityEngine;

/// <summary>
/// Signs in with the social network through the sign-in stand-in (stubs/SignIn) and finds the
/// player linked to that account on the server.
/// </summary>
public class Facebook_Script : MonoBehaviour
{
    public static Facebook_Script facebook;

    public Panel_Conta_Facebook panel_conta;

    void Awake()
    {
        facebook = this;
    }

    public void AlreadyAccount()
    {
        string id = SignIn.Login();
        if (id == null)
        {
            Debug.Log("Sign-in cancelled");
            return;
        }
        WWWForm form = new WWWForm();
        form.AddField("facebook_id", id);
        Server_Script.server.SetDados(new Pedido(Server_Script.GetFacebookURL, form, this, "ReceberConta", "", true));
    }

    public void ReceberConta(Dados d)
    {
        if (d.x_size == 0)
        {
            Debug.Log("No player linked to this account");
            return;
        }
        panel_conta.gameObject.SetActive(true);
        panel_conta.SetPainel(d.dados[0, 0], "Level " + d.dados[0, 1]);
    }

    public void LogOut()
    {
        SignIn.LogOut();
    }
}
