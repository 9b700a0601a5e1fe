namespace Fennorix.GARVAVIK.Mvc.Site
{
    /// <summary>
    /// The CSS classes of the site's trees and grid columns.
    /// </summary>
    public static class CssClassNames
    {
        public const string TREE_NODE_BOLD = "tree-node-bold";
        public const string TREE_NODE_ITALIC = "tree-node-italic";
        public const string COL_XS_12_SM_5_MD_3_LG_2 = "col-xs-12 col-sm-5 col-md-3 col-lg-2";
        public const string COL_XS_12_SM_7_MD_9_LG_10 = "col-xs-12 col-sm-7 col-md-9 col-lg-10";
    }
}
