/*
 * Checks what a property grid would get from customization objects: the converter that orders
 * their properties by CuiPropertyOrder, the categories and values of their descriptors, and the
 * fixed value lists of a workspace palette's enum properties. GridEntry plays the grid's part. It
 * gives converters the selected object and property, and it answers the editor-service request
 * with itself. The palette tests call init on each new WSESW before reading any of its properties.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using RaltaRen;
using Xunit;

namespace RaltaRen.Tests
{
    /// <summary>
    /// What a PropertyGrid hands to converters and editors: the selected object and one of its properties, and a
    /// dialog service that runs the given action on each dialog once it is shown.
    /// </summary>
    internal class GridEntry : ITypeDescriptorContext, IWindowsFormsEditorService
    {
        /// <summary>
        /// Runs on each dialog from its Shown event. ShowDialog returns only once the dialog
        /// closes, so this action is where a test has to close it.
        /// </summary>
        private readonly Action<Form> mOnShown;

        public GridEntry(object instance, string propertyName, Action<Form> onShown = null)
        {
            Instance = instance;
            // Looked up through TypeDescriptor, so the descriptor carries whatever converter and
            // attributes the type's descriptors supply; a name the object lacks gives null.
            PropertyDescriptor = TypeDescriptor.GetProperties(instance)[propertyName];
            mOnShown = onShown;
        }

        public object Instance { get; private set; }
        public PropertyDescriptor PropertyDescriptor { get; private set; }
        public IContainer Container { get { return null; } }
        public bool OnComponentChanging() { return true; }
        public void OnComponentChanged() { }
        public object GetService(Type serviceType)
        {
            // Only the editor-service request is answered, with this object, so an editor's
            // ShowDialog call comes back to the method below; every other service is null.
            return serviceType == typeof(IWindowsFormsEditorService) ? this : null;
        }

        public DialogResult ShowDialog(Form dialog)
        {
            // Subscribed before the modal call, because that call blocks until the dialog is
            // closed.
            dialog.Shown += (sender, e) => mOnShown(dialog);
            return dialog.ShowDialog();
        }
        public void DropDownControl(Control control) { }
        public void CloseDropDown() { }
    }

    public class PropertyGridTests
    {
        /// <summary>
        /// The expected order is N, Z, C, A, B. N has order -1 and comes first, and the unordered Z
        /// sits before C with order 1. A and B tie at 2 and go by name, and Hidden is left out by
        /// the Browsable filter.
        /// </summary>
        private class Sorted
        {
            [CuiPropertyOrder(2)] public string B { get; set; }
            [CuiPropertyOrder(2)] public string A { get; set; }
            public string Z { get; set; }
            [CuiPropertyOrder(1)] public string C { get; set; }
            [CuiPropertyOrder(-1)] public string N { get; set; }
            [CuiPropertyOrder(0), Browsable(false)] public string Hidden { get; set; }
        }

        private static string[] GridNames(object obj, TypeConverter sorter)
        {
            // Asks with a null context and the Browsable(true) filter, as a grid does, and keeps
            // the order the converter returns.
            return sorter.GetProperties(null, obj, new Attribute[] { BrowsableAttribute.Yes })
                .Cast<PropertyDescriptor>().Select(p => p.Name).ToArray();
        }

        [Fact]
        public void ToolbarButtonShowsItsPropertiesInTheirOrder()
        {
            Database db = Cuix.OpenSample();
            CuiObject button = db.ToolbarRoot.GetToolBarByAlias("TB_DRAW").ToolbarItems.Cast<CuiObject>().Single();

            TypeConverter converter = TypeDescriptor.GetConverter(button);

            // The button's converter is PropertySorter, so the names below come back in its order.
            Assert.IsType<PropertySorter>(converter);
            Assert.True(converter.GetPropertiesSupported(null));
            Assert.Equal(new[] { "PropName", "PropCommandName", "PropDescription", "PropCommandDisplayName", "PropMacro",
                "PropLabel", "PropElementID", "PropSmallImage", "PropLargeImage" }, GridNames(button, converter));
            PropertyDescriptor macro = TypeDescriptor.GetProperties(button)["PropMacro"];
            Assert.Equal("Command", macro.Category);
            Assert.Equal("^C^C_line", macro.GetValue(button));
        }

        [Fact]
        public void SorterPutsUnorderedFirstAndTiesByNameAndKeepsTheFilter()
        {
            Assert.Equal(new[] { "N", "Z", "C", "A", "B" }, GridNames(new Sorted(), new PropertySorter()));
        }

        [Fact]
        public void CategoriesAndNamesResolveAndDescriptionsFallBackToEmpty()
        {
            Database db = Cuix.OpenSample();
            Toolbar toolbar = db.ToolbarRoot.GetToolBarByAlias("TB_DRAW");
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(toolbar);

            Assert.Equal("General", props["PropName"].Category);
            Assert.Equal("Name", props["PropName"].DisplayName);
            Assert.Equal("", props["PropAliasName"].Description);
        }

        [Fact]
        public void EnumPropertyIsPickedFromItsMemberTexts()
        {
            Database db = Cuix.OpenSample();
            WSESW palette = new WSESW(db);
            palette.init();
            GridEntry entry = new GridEntry(palette, "AttDisplay");
            TypeConverter converter = entry.PropertyDescriptor.Converter;

            // The converter offers the enum members in the order No, Yes, Ignore. It marks the
            // list exclusive, so only these can be picked.
            Assert.Equal(new object[] { eYesNoIgnore.No, eYesNoIgnore.Yes, eYesNoIgnore.Ignore },
                converter.GetStandardValues(entry).Cast<object>());
            Assert.True(converter.GetStandardValuesExclusive(entry));
            Assert.Equal("Ignore", converter.ConvertToString(entry, palette.AttDisplay));

            // Writing Yes through the descriptor also shows up in the string Display property.
            entry.PropertyDescriptor.SetValue(palette, converter.ConvertFromString(entry, "Yes"));

            Assert.Equal("Yes", palette.Display);
            // Text outside the member list is refused with NotSupportedException instead of being
            // stored.
            Assert.Throws<NotSupportedException>(() => converter.ConvertFromString(entry, "Maybe"));
        }

        [Fact]
        public void PaletteOrientationsDependOnTheCommand()
        {
            Database db = Cuix.OpenSample();

            // Docking choices follow CommandName. ToolPalettes and PROPERTIES dock left or right,
            // COMMANDLINE docks top or bottom, and QUICKCALC gets every eESWOrientation name.
            Assert.Equal(new[] { "Floating", "Left", "Right", "Ignore" }, Orientations(db, "ToolPalettes"));
            Assert.Equal(new[] { "Floating", "Left", "Right", "Ignore" }, Orientations(db, "PROPERTIES"));
            Assert.Equal(new[] { "Floating", "Top", "Bottom", "Ignore" }, Orientations(db, "COMMANDLINE"));
            Assert.Equal(Enum.GetNames(typeof(eESWOrientation)), Orientations(db, "QUICKCALC"));
        }

        private static string[] Orientations(Database db, string command)
        {
            WSESW palette = new WSESW(db);
            palette.init();
            // Set before the converter is asked, since the list depends on the palette the context
            // hands it.
            palette.CommandName = command;
            GridEntry entry = new GridEntry(palette, "AttOrientation");
            TypeConverter converter = entry.PropertyDescriptor.Converter;
            // Each standard value is turned back into text through the same converter, giving the
            // names the grid would list.
            return converter.GetStandardValues(entry).Cast<object>()
                .Select(v => converter.ConvertToString(entry, v)).ToArray();
        }
    }
}
