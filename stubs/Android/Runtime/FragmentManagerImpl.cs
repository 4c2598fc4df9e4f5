// Stands in for the AndroidX fragment manager: transactions run the fragment lifecycle into the container views; pagers create their page fragments.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.Fragment.App;

namespace Android.Runtime
{
    internal class FragmentManagerImpl : FragmentManager
    {
        internal const int Initializing = 0;
        internal const int Created = 1;
        internal const int ActivityCreated = 2;
        internal const int Started = 3;
        internal const int Resumed = 4;

        private readonly List<List<Action>> pending = new List<List<Action>>();
        internal readonly FragmentActivity Host;
        internal readonly Fragment ParentFragment;
        internal readonly List<Fragment> Added = new List<Fragment>();
        internal int CurState;

        internal FragmentManagerImpl(FragmentActivity host, Fragment parent)
        {
            Host = host;
            ParentFragment = parent;
            CurState = parent != null ? parent.State : Initializing;
        }

        public override IList<Fragment> Fragments => Added.ToList();

        public override FragmentTransaction BeginTransaction()
        {
            return new Transaction(this);
        }

        public override Fragment FindFragmentByTag(string tag)
        {
            return Added.LastOrDefault(x => x.FragmentTag == tag);
        }

        internal bool ExecutePendingTransactions()
        {
            List<List<Action>> run;
            lock (pending)
            {
                run = pending.ToList();
                pending.Clear();
            }
            foreach (var ops in run)
            {
                foreach (var op in ops)
                {
                    op();
                }
            }
            // The menu is invalidated after any executed batch. AndroidX does so only when a
            // fragment with a visible options menu was added or removed.
            if (run.Count > 0 && Host != null)
            {
                AppHost.InvalidateMenu(Host);
            }
            return run.Count > 0;
        }

        internal void Enqueue(List<Action> ops)
        {
            lock (pending)
            {
                pending.Add(ops);
            }
            Looper.Post(() => ExecutePendingTransactions());
        }

        internal void MoveToState(int state)
        {
            CurState = state;
            ExecutePendingTransactions();
            foreach (var fragment in Added.ToList())
            {
                MoveFragment(fragment, state);
            }
        }

        internal void AddFragment(int containerId, Fragment fragment, string tag, ViewGroup container)
        {
            fragment.ContainerId = containerId;
            fragment.FragmentTag = tag;
            fragment.Container = container;
            Added.Remove(fragment);
            Added.Add(fragment);
            MoveFragment(fragment, CurState);
        }

        internal void RemoveFragment(Fragment fragment)
        {
            MoveFragment(fragment, Initializing);
            Added.Remove(fragment);
        }

        private ViewGroup FindContainer(Fragment fragment)
        {
            if (fragment.Container != null)
            {
                return fragment.Container;
            }
            var root = ParentFragment != null ? ParentFragment.View : Host.HostWindow.Decor;
            return root?.FindViewById(fragment.ContainerId) as ViewGroup;
        }

        internal void MoveFragment(Fragment f, int target)
        {
            while (f.State < target)
            {
                switch (f.State)
                {
                    case Initializing:
                        f.Manager = this;
                        f.Activity = Host;
                        f.OnAttach(Host);
                        if (ParentFragment == null)
                        {
                            Host.OnAttachFragment(f);
                        }
                        f.OnCreate(null);
                        f.State = Created;
                        break;
                    case Created:
                        var container = FindContainer(f);
                        var view = f.OnCreateView(LayoutInflater.From(Host), container, null);
                        f.View = view;
                        if (view != null)
                        {
                            if (container != null && !(container is AndroidX.ViewPager.Widget.ViewPager))
                            {
                                container.AddView(view);
                            }
                            else if (container is AndroidX.ViewPager.Widget.ViewPager pager)
                            {
                                pager.AddView(view);
                            }
                            f.OnViewCreated(view, null);
                        }
                        f.OnActivityCreated(null);
                        f.State = ActivityCreated;
                        break;
                    case ActivityCreated:
                        f.OnStart();
                        f.State = Started;
                        break;
                    default:
                        f.OnResume();
                        f.State = Resumed;
                        break;
                }
                if (f.HasChildren)
                {
                    f.Children.MoveToState(f.State);
                }
            }
            while (f.State > target)
            {
                if (f.HasChildren)
                {
                    f.Children.MoveToState(Math.Max(target, f.State - 1));
                }
                switch (f.State)
                {
                    case Resumed:
                        f.OnPause();
                        f.State = Started;
                        break;
                    case Started:
                        f.OnStop();
                        f.State = ActivityCreated;
                        break;
                    case ActivityCreated:
                        f.OnDestroyView();
                        if (f.View?.Parent is ViewGroup parent)
                        {
                            parent.RemoveView(f.View);
                        }
                        f.View = null;
                        f.State = Created;
                        break;
                    default:
                        f.OnDestroy();
                        f.OnDetach();
                        f.Manager = null;
                        f.State = Initializing;
                        break;
                }
            }
        }

        internal void DispatchCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            foreach (var f in Added.ToList())
            {
                if (f.State >= Created && f.MenuVisible)
                {
                    if (f.HasOptionsMenu)
                    {
                        f.OnCreateOptionsMenu(menu, inflater);
                    }
                    if (f.HasChildren)
                    {
                        f.Children.DispatchCreateOptionsMenu(menu, inflater);
                    }
                }
            }
        }

        internal void DispatchPrepareOptionsMenu(IMenu menu)
        {
            foreach (var f in Added.ToList())
            {
                if (f.State >= Created && f.MenuVisible)
                {
                    if (f.HasOptionsMenu)
                    {
                        f.OnPrepareOptionsMenu(menu);
                    }
                    if (f.HasChildren)
                    {
                        f.Children.DispatchPrepareOptionsMenu(menu);
                    }
                }
            }
        }

        internal bool DispatchOptionsItemSelected(IMenuItem item)
        {
            foreach (var f in Added.ToList())
            {
                if (f.State >= Created && f.MenuVisible)
                {
                    if (f.HasOptionsMenu && f.OnOptionsItemSelected(item))
                    {
                        return true;
                    }
                    if (f.HasChildren && f.Children.DispatchOptionsItemSelected(item))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A real ViewPager keeps only the current page and its offscreen neighbours. Here every
        /// population first drops all previous page fragments, then creates and adds a fragment for
        /// every adapter position.
        /// </summary>
        internal static void Populate(AndroidX.ViewPager.Widget.ViewPager pager)
        {
            pager.Dirty = false;
            var adapter = pager.Adapter as FragmentStatePagerAdapter;
            var manager = adapter?.Manager as FragmentManagerImpl;
            foreach (var old in pager.PageFragments)
            {
                if (old != null && old.Manager != null)
                {
                    old.Manager.RemoveFragment(old);
                }
            }
            pager.PageFragments.Clear();
            pager.RemoveAllViews();
            if (adapter == null || manager == null)
            {
                return;
            }
            int count = adapter.Count;
            for (int i = 0; i < count; i++)
            {
                var fragment = adapter.GetItem(i);
                pager.PageFragments.Add(fragment);
                if (fragment != null)
                {
                    fragment.UserVisibleHint = i == pager.CurrentItem;
                    fragment.MenuVisible = i == pager.CurrentItem;
                    manager.AddFragment(pager.Id, fragment, null, pager);
                }
            }
            pager.UpdateHints();
        }

        private class Transaction : FragmentTransaction
        {
            private readonly FragmentManagerImpl manager;
            private readonly List<Action> ops = new List<Action>();

            internal Transaction(FragmentManagerImpl manager)
            {
                this.manager = manager;
            }

            public override FragmentTransaction Replace(int containerViewId, Fragment fragment)
            {
                return Replace(containerViewId, fragment, null);
            }

            public override FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
            {
                ops.Add(() =>
                {
                    foreach (var old in manager.Added.Where(x => x.ContainerId == containerViewId && x != fragment).ToList())
                    {
                        manager.RemoveFragment(old);
                    }
                    manager.AddFragment(containerViewId, fragment, tag, null);
                });
                return this;
            }

            /// <summary>
            /// Returns 0 here. AndroidX returns a negative number when the transaction was not
            /// added to the back stack, and this stub has no back stack.
            /// </summary>
            public override int Commit()
            {
                manager.Enqueue(ops);
                return 0;
            }

        }
    }
}
