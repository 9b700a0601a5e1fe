/*
 * The base for flow list settings. Its constructor builds the initial sort from the subclass's
 * first default column in descending order, and assigns the root package.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Fennorix.BusinessLayer.Messages.Templates.SimplePackageRequestResponse;

using Fennorix.Common;
using Fennorix.Application.Bpa.BusinessLayer;
using Qframework.Common;
using Qframework.BusinessLayer.Messages.Lists;
using Fennorix.Client.SecurityServices;


public abstract partial class SortableListBase
{
    private SortDirection m_SortDirection;
    private SortCondition m_InitialSort;
    private Package m_BaseRootPackage;
    private int m_TotalElements;
    private String m_Title;

    public abstract List<ListColumnType> GetDefaultColumns();
    protected SortableListBase()
    {
        // This calls the abstract GetDefaultColumns during base construction, so overrides must
        // not rely on subclass constructor state. An empty list throws here.
        m_InitialSort = new SortCondition(GetDefaultColumns()[0].ToString(), SortDirection.Descending);
        SetBaseRootPackage(new Package { Id = RootPackageRequest.PackageId });
    }


}
