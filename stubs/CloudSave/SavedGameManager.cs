// Stand-in for the cloud save service: the sync of the player's saved data is logged.
using UnityEngine;

namespace firebasemanager
{
    public class SavedGameManager : TSingleton<SavedGameManager>
    {
        public void SendSyncData(string userId, bool isAuto)
        {
            Debug.Log("[CloudSave] saved data of " + userId + " synced" + (isAuto ? " (auto)" : string.Empty));
        }
    }
}
