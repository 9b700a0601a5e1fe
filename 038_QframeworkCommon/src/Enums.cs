using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Qframework.Common
{
	/// <summary>
	/// Indicates the type of guest request.
	/// </summary>
	public enum GuestRequestType
	{
		/// <summary>
		/// Task Request
		/// </summary>
		Task = 0,
		/// <summary>
		/// Flow Request
		/// </summary>
		Flow = 1,
		Public = 2
	}

    /// <summary>
    /// Access rights for Attachment security
    /// </summary>
	public enum AttachPermission
	{
        /// <summary>
        /// Not allowed at all
        /// </summary>
		NoAccess = 0,
        /// <summary>
        /// List items
        /// </summary>
        List = 1,
        /// <summary>
        /// Download permission
        /// </summary>
        Read = 2,
        /// <summary>
        /// Deletion is allowed
        /// </summary>
        Delete = 4,
        /// <summary>
        /// Edit permission
        /// </summary>
        Edit = 8,
        /// <summary>
        /// Full access
        /// </summary>
        Full = List | Read | Delete | Edit
	}

    /// <summary>
    /// Indicates the type of Storage used to save the assembly files
    /// </summary>
    public enum StorageType
    {
        /// <summary>
        /// Store in the current database
        /// </summary>
        DataBase,
        /// <summary>
        /// Store in the Azure Blob storage. This required the previous configuration of an AzureBlobStorage item in the SystemConfiguration.config file.
        /// </summary>
        AzureBlob,
        /// <summary>
        /// Store in an external database. This required previous configuration fo both ExternalDatabase and ExternalDatabaseConnectionString items.
        /// </summary>
        ExternalDatabase,
        /// <summary>
        /// Store in the file system. This required the configuration of a FileSystem parameter in th SystemConfiguration.config file.
        /// </summary>
        FileSystem
    }

    [CLSCompliant(true)]
    public enum SecurityMemberType
    {
        /// <summary>
        /// Values are distinct single bits (1, 2, 4, 8), so members can be combined with OR and
        /// tested with a mask. 0x004 is simply 4.
        /// </summary>
        User = 0x0001,
        Group = 0x0002,
        OrganizationNode = 0x004,
        WorkQueue = 0x0008,
        OrgStructureNode = 0x0010,
        Unknown = 0x0020,
        Node = 0x0040,
        OrganizationalPosition = 0x0080,
        Computer = 0x0100
    }

    /// <summary>
    /// The same names carry different numbers than in SecurityMemberType (User is 2 here and 1
    /// there), so convert between the two by name, not by casting the number.
    /// </summary>
    [CLSCompliant(true)]
    public enum SecurityRoleType
    {
        /// <summary>
        /// Values are not distinct bits: WorkQueue (5) equals Role | Group (1 | 4), so OR-combined
        /// values cannot be split back apart.
        /// </summary>
        Role = 0x0001,
        User = 0x0002,
        Group = 0x0004,
        WorkQueue = 0x0005,
        OrganizationNode = 0x0006,
        DynamicOrganizationalRole = 0x0007,
        UserInRole = 0x0008,
        GroupInRole = 0x0009,
        Person = 0x000A,
        UserGroup = 0x000B,
        Everyone = 0x000C,
        Groups = 0x000D,
        Technical = 0x000E,
        Workstation = 0x000F,
        System = 0x0010,
        External = 0x0011,
        Business = 0x0012,
        Normal = 0x0013,
        Custom = 0x0014
    }
}
