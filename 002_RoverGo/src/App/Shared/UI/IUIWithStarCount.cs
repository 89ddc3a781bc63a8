/*
 * Adds star count updates, either set directly or animated, to the message-box screen contract.
 */
namespace RoverGo.App.Shared.UI
{
    public interface IUIWithStarCount : IUIWithTop5MessageBox
    {
        void SetStarCountDirectly(int newCount);
        void SetStarCountWithAnimation(int newCount);
    }
}
