// Stand-in for the Facebook picture download: the image gets a blank placeholder sprite named by
// the picture's address.
using UnityEngine.UI;

public class FBAvatarDownloader : Singleton<FBAvatarDownloader>
{
    public void DownloadAvatar(Image image, string userId)
    {
        image.sprite = new UnityEngine.Sprite(ShowMemberInfor.Getpicture(userId, 128, 128));
    }
}
