/*
 * Holds the designer's settings for grid, padding, preview, scaling and output paths, and a small
 * record that describes an export entry. The category and description attributes group and explain
 * the settings when they are shown in a PropertyGrid. ApplicationProps has no validation or change
 * notification, and every setter stores the value exactly as it is given. Copy writes every
 * property into another existing instance, so both instances end up holding the same settings.
 * ExportProvider returns its Name from ToString, so a list or combo box displays that name.
 */
using System;
using System.Drawing;
using System.ComponentModel;


using System.Windows.Forms;
using System.Drawing.Design;
using System.Resources;


namespace VelmeLixDesigner
{
    #region Properties Class
    public class ApplicationProps
    {
        /// <summary>
        /// The grid spacing is stored as a Point, and nothing here rejects zero or negative
        /// components.
        /// </summary>
        private Point               m_oGrid;
        private Size                m_oScaleSize;
        private Size                m_oOrgSize;
        private Size                m_oScreenshotSize;
        private bool                m_fBuildAbsolutePath;
        private bool                m_fBuildRelativePath;
        private bool                m_fShowPadding;
        /// <summary>
        /// This field backs the ShowPreview property, not a property named Preview.
        /// </summary>
        private bool                m_fPreview;
        private bool                m_fShowGrid;
        private bool                m_fUseGrid;

        #region Grid Property
        [CategoryAttribute("Layout"),
        DescriptionAttribute("Set the grid size to a specified value.")]
        public Point Grid
        {
            get { return m_oGrid;    }
            set { m_oGrid = value;  }
        }
        #endregion
        #region ShowGrid Property
        [CategoryAttribute("Layout"),
        DescriptionAttribute("Shows/hides the grid dots in the MainWindow.")]
        public bool ShowGrid
        {
            get { return m_fShowGrid; }
            set { m_fShowGrid = value; }
        }
        #endregion
        #region UseGrid Property
        [CategoryAttribute("Layout"),
        DescriptionAttribute("Makes the grid active/inactive in the MainWindow.")]
        public bool UseGrid
        {
            get { return m_fUseGrid; }
            set { m_fUseGrid = value; }
        }
        #endregion
        #region ShowPadding Property
        [CategoryAttribute("Layout"),
        DescriptionAttribute("Draw a frame with the specified padding on the MainWindow.")]
        public bool ShowPadding
        {
            get { return m_fShowPadding; }
            set { m_fShowPadding = value; }
        }
        #endregion
        #region Preview Property
        [CategoryAttribute("Layout"),
        DescriptionAttribute("Set the grid size to a specified value.")]
        public bool ShowPreview
        {
            get { return m_fPreview; }
            set { m_fPreview = value; }
        }
        #endregion

        #region BuildRelativePath Property
        [CategoryAttribute("Output"),
        DescriptionAttribute("Will store relavtive path rather then absolute path in XML configuration.")]
        public bool BuildRelativePath
        {
            get { return m_fBuildRelativePath; }
            set { m_fBuildRelativePath = value; }
        }
        #endregion
        #region BuildAbsolutePath Property
        /// <summary>
        /// Browsable(false) hides this setting from the property grid, but Copy still transfers it.
        /// </summary>
        [CategoryAttribute("Output"),
        Browsable(false),
        DescriptionAttribute("")]
        public bool BuildAbsolutePath
        {
            get { return m_fBuildAbsolutePath; }
            set { m_fBuildAbsolutePath = value; }
        }
        #endregion
        #region ScaleSize Property
        [CategoryAttribute("Scaling"),
        DescriptionAttribute("Set the destination size for the scaling function of the MainWindow.")]
        public Size ScaleSize
        {
            get { return m_oScaleSize;  }
            set { m_oScaleSize = value; }
        }
        #endregion
        #region OrgSize Property
        /// <summary>
        /// Like BuildAbsolutePath, this is hidden from the grid but still carried over by Copy.
        /// </summary>
        [CategoryAttribute("Scaling"),
        Browsable(false),
        DescriptionAttribute("Set the original size of the MainWindow.")]
        public Size OrgSize
        {
            get { return m_oOrgSize; }
            set { m_oOrgSize = value; }
        }
        #endregion
        #region ScreenshotSize Property
        [CategoryAttribute("Output"),
        DescriptionAttribute("Set the output size for screenshots.")]
        public Size ScreenshotSize
        {
            get { return m_oScreenshotSize; }
            set { m_oScreenshotSize = value; }
        }
        #endregion
        
        /// <summary>
        /// The target must already exist, because a null argument fails on the first assignment.
        /// Only its properties are overwritten and the reference itself is never replaced. Point
        /// and Size are structs, so the target gets independent values and does not share them with
        /// the source. Each setter is independent, so the order of assignments does not matter.
        /// </summary>
        public void Copy(ref ApplicationProps pi_oCopy)
        {
            pi_oCopy.BuildAbsolutePath  = BuildAbsolutePath;
            pi_oCopy.BuildRelativePath  = BuildRelativePath;
            pi_oCopy.Grid = Grid;
            pi_oCopy.OrgSize = OrgSize;
            pi_oCopy.ScaleSize = ScaleSize;
            pi_oCopy.ScreenshotSize = ScreenshotSize;
            pi_oCopy.ShowPadding = ShowPadding;
            pi_oCopy.ShowPreview = ShowPreview;
            pi_oCopy.ShowGrid = ShowGrid;
            pi_oCopy.UseGrid = UseGrid;
        }
    }
    
    #endregion
    
    #region Export - Provider
    public class ExportProvider
    {
        /// <summary>
        /// These public fields start as null and are filled in directly by whoever builds the
        /// entry.
        /// </summary>
        public String               ProgId      = null;
        public String               Name        = null;
        public String               Type        = null;

        /// <summary>
        /// If Name was never set, this returns null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
    #endregion
}
