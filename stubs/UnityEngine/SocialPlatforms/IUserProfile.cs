// Stand-in for Unity's SocialPlatforms.IUserProfile: a player of the sign-in service.
namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
    }
}
