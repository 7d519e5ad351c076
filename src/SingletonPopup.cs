using System;
using UnityEngine;

namespace ABIPlugins
{
    /// <summary>
    /// A popup made fresh for each showing: Instance is the live popup, else a new one instantiated
    /// from the prefab named after T, hidden until shown. Show activates it (the engine then runs
    /// its Start on the next frame); Hide deactivates and destroys it, then runs the hide callbacks.
    /// </summary>
    public class SingletonPopup<T> : MonoBehaviour where T : MonoBehaviour
    {
        private Action onHiddenAction;

        public static T Instance
        {
            get
            {
                T popup = FindObjectOfType<T>();
                if (popup == null)
                {
                    popup = Instantiate(Resources.Load<GameObject>(typeof(T).Name)).GetComponent<T>();
                }
                return popup;
            }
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
            Destroy(gameObject);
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
