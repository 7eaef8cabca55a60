// Stand-in for the cross promotion service: a promo button for the maker's other apps.
using System;

namespace CrossPromo
{
    public class CrossPromo
    {
        /// <summary>Raised when the player presses the promo button.</summary>
        public static Action onButtonClick = delegate () { };

        public static void Init()
        {
        }
    }
}
