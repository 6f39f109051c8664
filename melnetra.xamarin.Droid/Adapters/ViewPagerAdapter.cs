/*
 * Feeds fragments and their tab titles to a ViewPager. AddFragment appends each fragment together
 * with its title, and Count, GetItem and GetPageTitleFormatted all read by the same position.
 */
using System.Collections.Generic;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Java.Lang;

namespace melnetra.xamarin.Droid.Adapters
{
    /// <summary>
    /// ViewPager内の設定
    /// </summary>
    public class ViewPagerAdapter : FragmentPagerAdapter
    {
        private List<Fragment> fragments;
        private List<string> titles;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="fm"></param>
        public ViewPagerAdapter(FragmentManager fm) : base(fm)
        {
            fragments = new List<Fragment>();
            titles = new List<string>();
        }
        /// <summary>
        /// ViewPager内の数値
        /// </summary>
        public override int Count => fragments.Count;
        /// <summary>
        /// application内のViewPagerの数値を新規
        /// </summary>
        /// <param name="fragment"></param>
        /// <param name="title"></param>
        public void AddFragment(Fragment fragment, string title)
        {
            // The two parallel lists stay aligned only because they are always appended together,
            // so the title at index n belongs to the fragment at index n.
            fragments.Add(fragment);
            titles.Add(title);
        }
        /// <summary>
        /// ViewPagerのタイトル
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public override ICharSequence GetPageTitleFormatted(int position)
        {
            // Wraps the title in a Java.Lang.String, the ICharSequence type Android expects.
            return new String(titles[position]);
        }

        public override Fragment GetItem(int position)
        {
            return fragments[position];
        }
    }
}
