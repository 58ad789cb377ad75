using UnityEngine;

/// <summary>
/// The menu's like-us badge. The shop's buttons call the Purchaser on the "Purchaser" manager
/// object: BuyConsumable 0 to 4 for the gem packs, 5 and 6 for the item packs.
/// </summary>
static partial class Cenas
{
    static partial void MenuLoja(GameObject menu)
    {
        LikeFacebook like = Cena.Criar<LikeFacebook>("LikeFacebook", menu);
        Cena.Sob(like.like_us, like.txt_gems);
    }
}
