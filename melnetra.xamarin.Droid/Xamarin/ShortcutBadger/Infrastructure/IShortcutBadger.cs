/*
 * Contract for a launcher-specific badge writer: lists supported launchers and sets a count on a
 * component.
 */
using System.Collections.Generic;
using Android.Content;

namespace Xamarin.ShortcutBadger.Infrastructure
{
    public interface IShortcutBadger
    {
        IEnumerable<string> SupportLaunchers { get; }

        void ExecuteBadge(Context context, ComponentName componentName, int badgeCount);
    }
}
