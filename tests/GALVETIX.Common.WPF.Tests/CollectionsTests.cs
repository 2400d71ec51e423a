using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using GALVETIX.Common.WPF.Collections;
using GALVETIX.Common.WPF.Collections.ObjectModel;
using GALVETIX.Common.WPF.Framework.Base;
using Xunit;

namespace GALVETIX.Common.WPF.Tests
{
    public class CollectionsTests
    {
        class Item : INotifyPropertyChanged, ILicensedObject
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public event EventHandler LicenseChanged;
            bool valid;
            public bool HasValidLicense { get => valid; set { valid = value; LicenseChanged?.Invoke(this, EventArgs.Empty); } }
            public void Touch(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        static List<string> Record(INotifyCollectionChanged c)
        {
            var actions = new List<string>();
            c.CollectionChanged += (s, e) => actions.Add(e.Action.ToString());
            return actions;
        }

        [Fact]
        public void ObservableCollectionEx_ForwardsItemChangesOnlyWhileItemIsHeld()
        {
            var a = new Item();
            var coll = new ObservableCollectionEx<Item>(new[] { a });
            var names = new List<string>();
            ((INotifyPropertyChanged)coll).PropertyChanged += (s, e) => names.Add(e.PropertyName);

            a.Touch("Name");
            Assert.Contains("Name", names);
            coll.Remove(a);
            names.Clear();
            a.Touch("Name");
            Assert.Empty(names);

            coll.Add(a);
            coll.Clear();
            names.Clear();
            a.Touch("Name");
            Assert.Empty(names);
        }

        [Fact]
        public void ObservableCollectionEx2_MutedChangesCollapseIntoOneReset()
        {
            var coll = new ObservableCollectionEx2<int>();
            var actions = Record(coll);
            coll.MuteCollectionChanged();
            coll.Add(1);
            coll.Add(2);
            coll.MuteCollectionChanged();
            Assert.Empty(actions);
            coll.UnMuteCollectionChanged();
            Assert.Equal(new[] { "Reset" }, actions);

            coll.MuteCollectionChanged();
            coll.UnMuteCollectionChanged(); // nothing changed: no Reset
            coll.Add(3);
            Assert.Equal(new[] { "Reset", "Add" }, actions);
        }

        [Fact]
        public void ObservableCollectionReact_EditScopeSilencesThenResetsAndResubscribes()
        {
            var coll = new ObservableCollectionReact<Item>();
            var actions = Record(coll);
            var custom = 0;
            coll.CustomHandler = (s, e) => custom++;
            var a = new Item();
            var b = new Item();
            coll.Add(a);
            actions.Clear();

            using (coll.Edit)
            {
                coll.Add(b);
                a.Touch("X"); // unsubscribed during the edit
                Assert.Empty(actions);
            }
            Assert.Equal(new[] { "Reset" }, actions);
            Assert.Equal(0, custom);

            a.Touch("X");
            b.Touch("Y"); // added during the edit, subscribed at its end
            Assert.Equal(2, custom);
        }

        [Fact]
        public void ObservableCollectionInv_KeepsNewestFirstUpToTheLimit()
        {
            var coll = new ObservableCollectionInv<int>(3);
            var events = new List<string>();
            coll.CollectionChanged += (s, e) => events.Add(e.Action + ":" + (e.NewItems ?? e.OldItems)[0] + "@" + (e.NewStartingIndex >= 0 ? e.NewStartingIndex : e.OldStartingIndex));

            coll.AddRange(new[] { 1, 2, 3, 4, 5 });

            Assert.Equal(new[] { 5, 4, 3 }, coll.ToArray());
            Assert.Equal(new[] { "Add:1@0", "Add:2@0", "Add:3@0", "Add:4@0", "Add:5@0", "Remove:2@3", "Remove:1@3" }, events);
            coll.AddRange(new[] { 6 });
            Assert.Equal(new[] { 6, 5, 4 }, coll.ToArray());
            Assert.Throws<InvalidOperationException>(() => coll.Add(7));
        }

        [Fact]
        public void LicensedCollection_MirrorsOnlyValidItemsInSourceOrder()
        {
            Item a = new Item { HasValidLicense = true }, b = new Item(), c = new Item { HasValidLicense = true };
            var coll = new LicensedCollection<Item>(new[] { a, b, c });
            Assert.Equal(new[] { a, c }, coll.LicensedItems);

            b.HasValidLicense = true;
            Assert.Equal(new[] { a, b, c }, coll.LicensedItems);

            a.HasValidLicense = false;
            Assert.Equal(new[] { b, c }, coll.LicensedItems);

            coll.Remove(b);
            Assert.Equal(new[] { c }, coll.LicensedItems);
            coll.Clear();
            Assert.Empty(coll.LicensedItems);
            a.HasValidLicense = true; // no longer held: no effect
            Assert.Empty(coll.LicensedItems);
        }
    }
}
