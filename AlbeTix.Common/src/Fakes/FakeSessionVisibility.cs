/*
 * Session visibility whose hide and show calls do nothing; IsSessionVisible always reports false.
 */
using AlbeTix.Common.Session;

namespace AlbeTix.Common.Fakes
{
    public class FakeSessionVisibility : ISessionVisibility
    {
        public void HideSession()
        {
        }

        public void ShowSession()
        {
        }

        public bool IsSessionVisible => false;
    }
}
