/*
 * Keeps each user's list of allowed operations in memory and signals connected SignalR clients
 * when a known user's list changes. One lazily built instance holds both the dictionary and the
 * hub's client context. UpdateUserSecurityAccess writes entries under a lock, while
 * GetMySecurityDescriptor reads them without one.
 */
namespace Fennorix.BPM.Mvc.Site.SignalR
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;

	using Microsoft.AspNet.SignalR;
	using Microsoft.AspNet.SignalR.Hubs;

	public class SecurityDescriptors
	{
		/// <summary>
		/// Keyed by user name; entries are added or changed only by UpdateUserSecurityAccess.
		/// </summary>
		private readonly ConcurrentDictionary<string, UserSecurityDescriptor> _userSecDesc = new ConcurrentDictionary<string, UserSecurityDescriptor>();

		private readonly object _updateSecDescLock = new object();

		private readonly TimeSpan _updateInterval = TimeSpan.FromMilliseconds(250);

		private readonly System.Random _updateOrNotRandom = new System.Random();

		private volatile bool _secDescIsBeingUpdated = false;
		private IHubConnectionContext<dynamic> _secDescHubCtx;

		private SecurityDescriptors(IHubConnectionContext<dynamic> secDescHubCtx)
		{
			SecDescHubCtx = secDescHubCtx;
			_userSecDesc.Clear();
		}

		/// <summary>
		/// Built on the first read of Instance, which is when the client context of
		/// SecurityDescriptorsHub is fetched from GlobalHost.
		/// </summary>
		private static readonly Lazy<SecurityDescriptors> _instance = new Lazy<SecurityDescriptors>(() => new SecurityDescriptors(GlobalHost.ConnectionManager.GetHubContext<SecurityDescriptorsHub>().Clients));

		public static SecurityDescriptors Instance { get { return _instance.Value; } }

		private IHubConnectionContext<dynamic> SecDescHubCtx
		{
			get { return _secDescHubCtx; }
			set { _secDescHubCtx = value; }
		}

		public UserSecurityDescriptor GetMySecurityDescriptor(string userName)
		{
			// Yields null when the name has no entry, so callers must handle a missing descriptor.
			return _userSecDesc.ContainsKey(userName) ? _userSecDesc[userName] : null;
		}

		private void UpdateSecurityDescriptors(object state)
		{
			lock (_updateSecDescLock)
			{
				if (!_secDescIsBeingUpdated)
				{
					_secDescIsBeingUpdated = true;

					_secDescIsBeingUpdated = false;
				}
			}
		}

		private bool UpdateSecurityDescriptor(UserSecurityDescriptor currentSecDesc)
		{
			return true;
		}

		private void BroadcastSecurityDescriptors()
		{
			SecDescHubCtx.All.SecurityDescriptorsChanged();
		}

		internal void UpdateUserSecurityAccess(string userName, string[] operationList)
		{
			lock (_updateSecDescLock)
			{
				if (!_secDescIsBeingUpdated)
				{
					_secDescIsBeingUpdated = true;

					// A known user gets a new list and all clients get SecurityDescriptorsChanged;
					// a new user is stored without any broadcast.
					if (_userSecDesc.ContainsKey(userName))
					{
						// Copying the array keeps later changes to the caller's array out of the
						// stored list.
						_userSecDesc[userName].OperationsAllowed = new List<string>(operationList);
						BroadcastSecurityDescriptors();
					}
					else
					{
						UserSecurityDescriptor userSecDesc = new UserSecurityDescriptor();
						userSecDesc.UserName = userName;
						userSecDesc.OperationsAllowed = new List<string>(operationList);

						_userSecDesc.TryAdd(userName, userSecDesc);
					}
					_secDescIsBeingUpdated = false;
				}
			}
		}
	}
}
