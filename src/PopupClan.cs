/*
 * Base for clan popups: Show registers the object in ClanHomeManager.popup, and Hide sets the
 * Animator's state to 1 when one exists, otherwise deactivates directly.
 */
using UnityEngine;

public class PopupClan : MonoBehaviour
{
    private Animator anim;
    
    public virtual void Start()
    {
        anim = gameObject.GetComponent<Animator>();
    }

    public void EndAnimation()
    {
        gameObject.SetActive(false);
    }

    public virtual void Show()
    {
        ClanHomeManager.popup.Add(gameObject);
    }

    public virtual void Hide()
    {
        if (anim != null)
        {
            anim.SetInteger("state", 1);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
