/*
 * Runs a one-time social reward offer. TestarFacebook adds 25 for each zero entry in
 * Conta.conta.social and shows like_us with that total only when it is above zero. LinkFacebook
 * opens the page in the Facebook app if its package is installed, or in the browser otherwise.
 * Half a second later Reward grants 50 gems, guarded by Conta.conta.facebookLike. The static like
 * refers to the last instance started.
 */
using UnityEngine;
using UnityEngine.UI;

public class LikeFacebook : MonoBehaviour {

    public GameObject like_us;
    public Text txt_gems;

    public static LikeFacebook like;

    // Use this for initialization
    void Start () {
        like = this;
        like_us.SetActive(false);
        TestarFacebook();
    }

    public void TestarFacebook()
    {
        int soma = 0;
        for (int i = 0; i < Conta.conta.social.Length; i++)
        {
            if (Conta.conta.social[i] == 0)
            {
                // Example: social {0, 1, 0} gives 50, shown as "+50".
                soma += 25;
            }
        }


        if (soma > 0)
        {
            txt_gems.text = "+" + soma;
            like_us.SetActive(true);
        }
        else
        {
            txt_gems.text = "+" + soma;
            like_us.SetActive(false);
        }

    }
	
    public void LinkFacebook()
    {

        if (checkPackageAppIsPresent("com.facebook.katana"))
        {
            Application.OpenURL("fb://page/000000000000000");
            // Reward runs on a timer after opening the page, whichever route was taken.
            Invoke("Reward", 0.5f);

        }
        else
        {
            Application.OpenURL("https://www.facebook.com/ExamplePage");
            Invoke("Reward", 0.5f);
        }
    }

    public void Reward()
    {
        if (Conta.conta.facebookLike == 0)
        {
            ItemQuantidade[] itens = new ItemQuantidade[1];
            itens[0] = new ItemQuantidade(Lista_Itens_Script.itens["gems"], 50);
            // The flag is set before the panel opens, so a second Reward call grants nothing.
            // SetContaServer is handed to the panel along with the items.
            Conta.conta.facebookLike = 1;
            UI_Manager.ui_manager.SetPainelNewItem(itens, true, false, 0, Conta.conta.SetContaServer);
            TestarFacebook();
        }
    }

    /// <summary>
    /// Walks the installed package list through the Android Java bridge, starting from
    /// UnityPlayer's current activity. It compares names exactly and returns at the first match.
    /// </summary>
    bool checkPackageAppIsPresent(string package)
    {

        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject pm = ca.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject packageList = pm.Call<AndroidJavaObject>("getInstalledPackages", 0);
        int num = packageList.Call<int>("size");

        for (int i = 0; i < num; i++)
        {
            AndroidJavaObject appInfo = packageList.Call<AndroidJavaObject>("get", i);
            string packageNew = appInfo.Get<string>("packageName");
            // Each entry's Java reference is released once its package name has been read.
            appInfo.Dispose();
            if (packageNew.CompareTo(package) == 0)
            {
                return true;
            }
        }
        return false;
    }

}
