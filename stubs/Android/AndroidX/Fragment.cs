// Stands in for AndroidX.Fragment.App: fragments, their managers and transactions (run by the host runtime) and the fragment-state pager adapter.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : global::Android.App.Activity
    {
        private FragmentManagerImpl fragments;

        public FragmentManager SupportFragmentManager => Fragments;

        internal FragmentManagerImpl Fragments => fragments ?? (fragments = new FragmentManagerImpl(this, null));

        public virtual void OnAttachFragment(Fragment fragment)
        {
        }

        internal override bool CreatePanelMenu(IMenu menu)
        {
            bool show = OnCreateOptionsMenu(menu);
            Fragments.DispatchCreateOptionsMenu(menu, MenuInflater);
            return show;
        }

        internal override bool PreparePanel(IMenu menu)
        {
            bool show = OnPrepareOptionsPanel(null, menu);
            Fragments.DispatchPrepareOptionsMenu(menu);
            return show;
        }

        internal override bool MenuItemSelected(IMenuItem item)
        {
            return OnOptionsItemSelected(item) || Fragments.DispatchOptionsItemSelected(item);
        }

        internal override void MoveFragments(int state)
        {
            Fragments.MoveToState(state);
        }
    }

    public class Fragment : Java.Lang.Object
    {
        internal int State;
        internal FragmentManagerImpl Manager;
        internal int ContainerId;
        internal string FragmentTag;
        private FragmentManagerImpl childManager;
        private bool hasOptionsMenu;
        internal bool MenuVisible = true;
        internal ViewGroup Container;

        public FragmentActivity Activity { get; internal set; }

        public Context Context => Activity;

        public Bundle Arguments { get; set; }

        /// <summary>
        /// Resources come from AppHost, so they are there before the fragment is attached, unlike
        /// AndroidX, which throws IllegalStateException when the fragment has no host.
        /// </summary>
        public Resources Resources => AppHost.Resources;

        public View View { get; internal set; }

        public bool RetainInstance { get; set; }

        public bool UserVisibleHint { get; set; } = true;

        public FragmentManager ChildFragmentManager => Children;

        internal FragmentManagerImpl Children => childManager ?? (childManager = new FragmentManagerImpl(Activity, this));

        internal bool HasChildren => childManager != null;

        public bool HasOptionsMenu
        {
            get
            {
                return hasOptionsMenu;
            }
            set
            {
                hasOptionsMenu = value;
                if (Activity != null)
                {
                    AppHost.InvalidateMenu(Activity);
                }
            }
        }

        public LayoutInflater LayoutInflater => LayoutInflater.From(Activity);

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public void StartActivity(Intent intent)
        {
            AppHost.StartActivity(Activity, intent, -1, null);
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            AppHost.StartActivity(Activity, intent, requestCode, this);
        }

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnActivityCreated(Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        public virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
        }

        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
        }

        public virtual void OnPrepareOptionsMenu(IMenu menu)
        {
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }
    }

    public abstract class FragmentManager : Java.Lang.Object
    {
        internal FragmentManager()
        {
        }

        public abstract IList<Fragment> Fragments { get; }

        public abstract FragmentTransaction BeginTransaction();

        public abstract Fragment FindFragmentByTag(string tag);
    }

    public abstract class FragmentTransaction : Java.Lang.Object
    {
        internal FragmentTransaction()
        {
        }

        public abstract FragmentTransaction Replace(int containerViewId, Fragment fragment);

        public abstract FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag);

        public abstract int Commit();
    }

    public abstract class FragmentStatePagerAdapter : global::AndroidX.ViewPager.Widget.PagerAdapter
    {
        internal FragmentManager Manager;

        /// <summary>
        /// Both arguments are ignored here and Manager stays null.
        /// </summary>
        protected FragmentStatePagerAdapter(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }

        protected FragmentStatePagerAdapter(FragmentManager fm)
        {
            Manager = fm;
        }

        public abstract Fragment GetItem(int position);
    }
}
