using System;
using UnityEngine;

namespace ABIPlugins
{
    /// <summary>
    /// A popup that is a scene singleton. Show activates it (the engine then runs its Start on the
    /// next frame); Hide deactivates it and then runs the hide callbacks.
    /// </summary>
    public class SingletonPopup<T> : MonoBehaviour where T : MonoBehaviour
    {
        private Action onHiddenAction;

        public static T Instance
        {
            get { return Singleton<T>.Instance; }
        }

        public void Show(Action onShown = null, bool animation = true, Action onHidden = null)
        {
            onHiddenAction = onHidden;
            gameObject.SetActive(true);
            if (onShown != null)
            {
                onShown();
            }
        }

        public void Hide(Action onHidden = null)
        {
            gameObject.SetActive(false);
            Action remembered = onHiddenAction;
            onHiddenAction = null;
            if (remembered != null)
            {
                remembered();
            }
            if (onHidden != null)
            {
                onHidden();
            }
        }
    }
}
