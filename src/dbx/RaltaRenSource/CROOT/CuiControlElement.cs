/*
 * Builds new lists of the controls offered for toolbars and ribbons from fixed tables. The toolbar
 * method turns each name into an initialized ToolbarControl. The ribbon method reads a table of
 * Id, control kind and localized label, and creates the ribbon control class that matches each
 * row's kind. Each call constructs new objects with no database, so callers can change the results
 * without affecting later calls.
 */
using System.Collections.Generic;

namespace RaltaRen
{
    public class CuiControlElement
    {
        /// <summary>
        /// Returns 20 controls, one for each name, in table order.
        /// </summary>
        static public List<ICuiControl> GetToolbarCtrlElem()
        {
            string[] pInfo =
            {
                                        "OPTColorControl",
                                        "UCSControl",
                                        "DimStyleControl",
                                        "TblStyleControl",
                                        "RefblknameControl",
                                        "FindTextControl",
                                        "PlotStyleControl",
                                        "MldStyleControl",

                                        "UndoSkinnyButtonControl",
                                        "WorkspacesControl",
                                        "NamedViewControl",
                                        "ViewportScaleControl",
                                        "ViewControl",
                                        "LayerControl",
                                        "TxtStyleControl",
                                        "LineWeightControl",
                                        "LineTypeControl",
                                        "ArrayEditNameControl",
                                        "RedoSkinnyButtonControl",
                                        "VisibilityStateControl",
};
            List<ICuiControl> ctrlList = new List<ICuiControl>();
            foreach (string element in pInfo)
            {
                // init runs before Control is set, so the defaults that init applies cannot
                // replace the name.
                ToolbarControl ctrl = new ToolbarControl(null);
                ctrl.init();
                ctrl.Control = element;
                ctrlList.Add(ctrl);
            }

            return ctrlList;
        }

        /// <summary>
        /// Each row holds the Id in column 0, the RibbonCtrlType in column 1 and the label in
        /// column 2. The labels are fetched through DbResourceUtil each time the method runs.
        /// </summary>
        static public List<ICuiControl> GetRibbonCtrlElem()
        {
            object[,] pInfo =
            {
            {"ZwDimensionStyleCombo", RibbonCtrlType.kRibbonControl, DbResourceUtil.GetString("ID_RibbonCtrlType_0001")},
            {"ZwTableStyleCombo", RibbonCtrlType.kRibbonControl, DbResourceUtil.GetString("ID_RibbonCtrlType_0002")},
            {"ZwRibbonFindTextControl", RibbonCtrlType.kRibbonControl, DbResourceUtil.GetString("ID_RibbonCtrlType_0003")},
            {"ZwObjectColorCombo", RibbonCtrlType.kRibbonGalleryControl, DbResourceUtil.GetString("ID_RibbonCtrlType_0004")},
            {"ZwMultiLeaderStyleCombo", RibbonCtrlType.kRibbonControl, DbResourceUtil.GetString("ID_RibbonCtrlType_0005")},
            {"ZwNamedUcsCombo", RibbonCtrlType.kRibbonControl, DbResourceUtil.GetString("ID_RibbonCtrlType_0006")},
			{"ZwVisualStyleGalleryControl", RibbonCtrlType.kRibbonGalleryControl, DbResourceUtil.GetString("ID_RibbonCtrlType_0007")},
			{"ZwViewPortList", RibbonCtrlType.kRibbonButton, DbResourceUtil.GetString("ID_RibbonCtrlType_0008")},
            {"ZwNamedViewControl", RibbonCtrlType.kRibbonGalleryControl, DbResourceUtil.GetString("ID_RibbonCtrlType_0009")},
            {"LayerControl", RibbonCtrlType.kRibbonControl, DbResourceUtil.GetString("ID_RibbonCtrlType_0010")},
            {"ZwTextStyleCombo", RibbonCtrlType.kRibbonGalleryControl, DbResourceUtil.GetString("ID_RibbonCtrlType_0011")},
            {"ZwLineWeightCombo", RibbonCtrlType.kRibbonControl, DbResourceUtil.GetString("ID_RibbonCtrlType_0012")},
            {"ZwLinetypeCombo", RibbonCtrlType.kRibbonControl, DbResourceUtil.GetString("ID_RibbonCtrlType_0013")},
            {"ZwArcCircleSmoothingSpinner", RibbonCtrlType.kRibbonControl, DbResourceUtil.GetString("ID_RibbonCtrlType_0014")},
            {"ZwTFontSizeCombo", RibbonCtrlType.kRibbonControl, DbResourceUtil.GetString("ID_RibbonCtrlType_0015")},
            {"ZwTransparencySpinner", RibbonCtrlType.kRibbonControl, DbResourceUtil.GetString("ID_RibbonCtrlType_0016")},
            {"ZwBlockVisibilitiesCombo", RibbonCtrlType.kRibbonControl, DbResourceUtil.GetString("ID_RibbonCtrlType_0016")},
};
            List<ICuiControl> ctrlList = new List<ICuiControl>();
            // GetLength(0) is the row count, 17 here. For example, the ZwViewPortList row has
            // kRibbonButton and becomes a RibbonButton with that Id and its label.
            for (int i = 0; i < pInfo.GetLength(0); ++i)
            {
                ICuiControl ctrl = null;
                // Column 1 is stored as object and must be unboxed to RibbonCtrlType to choose the
                // case.
                RibbonCtrlType type = (RibbonCtrlType)pInfo[i, 1];
                switch (type)
                {
                    // Every kind goes through the same steps: construct with no database, init,
                    // then set Id and Text from the row, using as-casts to string.
                    case RibbonCtrlType.kRibbonControl:
                        {
                            RibbonControl ctrl1 = new RibbonControl(null);
                            ctrl1.init();
                            ctrl1.Id = pInfo[i, 0] as string;
                            ctrl1.Text = pInfo[i, 2] as string;
                            ctrl = ctrl1;
                        }
                        break;
                    case RibbonCtrlType.kRibbonGalleryControl:
                        {
                            RibbonGalleryControl ctrl2 = new RibbonGalleryControl(null);
                            ctrl2.init();
                            ctrl2.Id = pInfo[i, 0] as string;
                            ctrl2.Text = pInfo[i, 2] as string;
                            ctrl = ctrl2;
                        }
                        break;
                    case RibbonCtrlType.kRibbonButton:
                        {
                            RibbonButton ctrl3 = new RibbonButton(null);
                            ctrl3.init();
                            ctrl3.Id = pInfo[i, 0] as string;
                            ctrl3.Text = pInfo[i, 2] as string;
                            ctrl = ctrl3;
                        }
                        break;
                    case RibbonCtrlType.kRibbonToggleButton:
                        {
                            RibbonToggleButton ctrl4 = new RibbonToggleButton(null);
                            ctrl4.init();
                            ctrl4.Id = pInfo[i, 0] as string;
                            ctrl4.Text = pInfo[i, 2] as string;
                            ctrl = ctrl4;
                        }
                        break;
                    case RibbonCtrlType.kRibbonDataBoundDropDown:
                        {
                            RibbonDataBoundDropDown ctrl5 = new RibbonDataBoundDropDown(null);
                            ctrl5.init();
                            ctrl5.Id = pInfo[i, 0] as string;
                            ctrl5.Text = pInfo[i, 2] as string;
                            ctrl = ctrl5;
                        }
                        break;
                    // Any other kind leaves ctrl null, and the row is then skipped by the null
                    // check below.
                    default:
                        break;
                }

                if (ctrl != null)
                {
                    ctrlList.Add(ctrl);
                }
            }

            return ctrlList;
        }
    }
}
