/*
 * Tests that merge one root of a package into the matching root of another package with merge and
 * a MergeContext. Each test opens the sample package and a copy of the partial package into one
 * DatabaseSet, merges a single root, and checks the target's contents afterwards. A MergeContext
 * with no policy lets incoming items override or be appended to the target. KeepOwnPolicy makes
 * the context stop at the first conflict, so the target keeps what it had. Roots of the wrong
 * kind, and override roots, come back with result codes and leave the target unchanged.
 */
using System.Linq;
using RaltaRen;
using Xunit;

namespace RaltaRen.Tests
{
    public class MergeTests
    {
        /// <summary>
        /// Answers kStopMerge to every callback and ignores the result code and objects it is
        /// given, so any conflict ends the merge in favour of the host.
        /// </summary>
        private class KeepOwnPolicy : IMergePolicy
        {
            public eMergeControl continueMerge(eMergeResult mCode, Database hostDb, CuiObject hostObj, Database mergeDb, CuiObject mergeObj)
            {
                return eMergeControl.kStopMerge;
            }
        }

        /// <summary>The partial package with CTRL+key accelerators that run its Rectangle macro.</summary>
        private static Database PartialWithKeys(DatabaseSet set, params string[] keys)
        {
            // The partial package is opened into the caller's set, so the merge tests can move its
            // objects into a database of the same set.
            Database partial = Cuix.Open(Cuix.Copy("Partial.cuix"), set);
            // Each key adds one more accelerator, all pointing at the same macro. For example,
            // keys "L" and "R" give CTRL+L and CTRL+R.
            foreach (string key in keys)
            {
                MenuAccelerator accelerator = new MenuAccelerator(partial);
                accelerator.init();
                accelerator.Accelerator.KeyCombo.accKeys = "CTRL";
                accelerator.Accelerator.KeyCombo.AccelChar = key;
                accelerator.Accelerator.MenuItem.MacroRef.MenuMacroID = "ID_MM_PARTIAL_RECTANG";
                partial.AcceleratorRoot.AddSubElement(accelerator);
            }
            return partial;
        }

        /// <summary>
        /// Accelerators come back in the order the root holds them, which is the order the
        /// assertions below index by.
        /// </summary>
        private static MenuAccelerator[] Accelerators(Database db)
        {
            return db.AcceleratorRoot.MenuAccelerators.Cast<MenuAccelerator>().ToArray();
        }

        [Fact]
        public void AcceleratorMergeAddsNewKeysAndGivesTheSameKeyTheMergedMacro()
        {
            DatabaseSet set = new DatabaseSet();
            Database db = Cuix.OpenSample(set);
            Database partial = PartialWithKeys(set, "L", "R");

            // A bare context has no policy, so a key that both packages hold takes the incoming
            // macro.
            db.AcceleratorRoot.merge(partial.AcceleratorRoot, new MergeContext());

            MenuAccelerator[] accelerators = Accelerators(db);
            // The sample holds only CTRL+L. The incoming L therefore lands on it, and the incoming
            // R is appended after it.
            Assert.Equal(new[] { "L", "R" }, accelerators.Select(a => a.Accelerator.KeyCombo.AccelChar));
            // The existing accelerator keeps its own UID even though its macro changed.
            Assert.Equal("ID_MA_LINE", accelerators[0].UID);
            // The appended accelerator gets a UID that none of the partial's accelerators has, and
            // it belongs to the target database.
            Assert.DoesNotContain(accelerators[1].UID, Accelerators(partial).Select(a => a.UID));
            Assert.Same(db, accelerators[1].Database);
            // Both accelerators now show the partial's macro name, which also proves the L
            // accelerator was repointed.
            Assert.All(accelerators, a => Assert.Equal("Rectangle", a.PropName));
            // The partial's macro is carried into the target together with its command text.
            Assert.Equal("^C^C_rectang", db.GetMenuMarco("ID_MM_PARTIAL_RECTANG").PropMacro);
        }

        [Fact]
        public void PolicyThatStopsTheMergeKeepsTheTargetsOwnMacroForTheSameKey()
        {
            DatabaseSet set = new DatabaseSet();
            Database db = Cuix.OpenSample(set);
            Database partial = PartialWithKeys(set, "L");
            MergeContext context = new MergeContext();
            context.addMergePolicy(new KeepOwnPolicy());

            // A stopped merge reports kOverrided, and the target keeps a single CTRL+L still bound
            // to its own line macro.
            Assert.Equal(eMergeResult.kOverrided, db.AcceleratorRoot.merge(partial.AcceleratorRoot, context));

            MenuAccelerator only = Accelerators(db).Single();
            Assert.Equal("ID_MM_LINE", only.Accelerator.MenuItem.MacroRef.MenuMacroID);
        }

        [Fact]
        public void PolicyThatStopsTheMergeKeepsPopMenusOut()
        {
            DatabaseSet set = new DatabaseSet();
            Database db = Cuix.OpenSample(set);
            Database partial = Cuix.Open(Cuix.Copy("Partial.cuix"), set);
            MergeContext context = new MergeContext();
            context.addMergePolicy(new KeepOwnPolicy());

            // The return value is not checked here; only the pop menu list is.
            db.PopMenuRoot.merge(partial.PopMenuRoot, context);

            // Because of the stop, the partial's pop menu is not appended.
            Assert.Equal(new[] { "ID_POP_DRAW" }, db.PopMenuRoot.PopMenus.Cast<PopMenu>().Select(m => m.UID));
        }

        [Fact]
        public void PopMenuMergeAppendsCopiesWhoseItemsStillRunTheirMacro()
        {
            DatabaseSet set = new DatabaseSet();
            Database db = Cuix.OpenSample(set);
            Database partial = Cuix.Open(Cuix.Copy("Partial.cuix"), set);

            // Without a policy the incoming pop menu is appended after the target's own.
            db.PopMenuRoot.merge(partial.PopMenuRoot, new MergeContext());

            Assert.Equal(new[] { "ID_POP_DRAW", "ID_POP_PARTIAL" }, db.PopMenuRoot.PopMenus.Cast<PopMenu>().Select(m => m.UID));
            PopMenu merged = db.PopMenuRoot.GetPopMenuByUID("ID_POP_PARTIAL");
            // The target gets its own copy of the pop menu rather than the partial's object.
            Assert.NotSame(partial.PopMenuRoot.GetPopMenuByUID("ID_POP_PARTIAL"), merged);
            PopMenuItem item = merged.PopMenuSubElements.Cast<PopMenuItem>().Single();
            // The copied item's macro text is still found from inside the target database.
            Assert.Equal("^C^C_rectang", item.PropMacro);
        }

        [Fact]
        public void OverrideMergeIntoARootWithoutOverridesLeavesItEmpty()
        {
            DatabaseSet set = new DatabaseSet();
            Database db = Cuix.OpenSample(set);
            Database partial = Cuix.Open(Cuix.Copy("Partial.cuix"), set);
            // Neither sample package has an override root, so both get an empty one.
            Assert.True(db.appendObj("OverrideRoot", new OverrideRoot(db)));
            Assert.True(partial.appendObj("OverrideRoot", new OverrideRoot(partial)));
            // Running this command on the partial's override root gives it content, so the merge
            // has something to refuse.
            Assert.True(MenuCommandTests.Run(partial.OverrideRoot, "ID_MENU0023", partial.OverrideRoot));

            // Override roots refuse the merge with kNotSupportMerge, and the target's Overrides
            // stays null.
            Assert.Equal(eMergeResult.kNotSupportMerge, db.OverrideRoot.merge(partial.OverrideRoot, new MergeContext()));

            Assert.Null(db.OverrideRoot.Overrides);
        }

        [Fact]
        public void MergeOfAnotherKindOfRootChangesNothing()
        {
            DatabaseSet set = new DatabaseSet();
            Database db = Cuix.OpenSample(set);
            Database partial = Cuix.Open(Cuix.Copy("Partial.cuix"), set);

            // An accelerator root asked to merge a pop menu root answers kNotImplemented, and its
            // own single accelerator is left in place.
            Assert.Equal(eMergeResult.kNotImplemented, db.AcceleratorRoot.merge(partial.PopMenuRoot, new MergeContext()));

            Assert.Equal("ID_MA_LINE", Accelerators(db).Single().UID);
        }
    }
}
