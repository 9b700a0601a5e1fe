/*
 * Loads and saves the ordered template views of a tray for the current tenant and a member, using
 * formatted SQL over TemplateTrayView joined to SchemeView. Filling tries member rows first, then
 * shared rows stored under Guid.Empty, then default rows. Saving deletes that member's rows and
 * reinserts the list, with each item's position stored as Order. A second query narrows the views
 * to schemes shared with given role sets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Templates.Views;
using Fennorix.BusinessLayer;
using Fennorix.DataLayer.Templates.TemplateViewDataAdapters;
using Qframework.Common.Collections;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateTrayViewDataAdapters
{
	public abstract class TemplateTrayViewDataAdapter : GenericDataAdapter<TemplateTrayView>, ITemplateTrayViewDataAdapter
	{
		protected override void FillImplementation(TemplateTrayView persistibleObject, DataAccessContext context)
		{
			// Clearing first lets a reused object be refilled without keeping views from an
			// earlier load.
			persistibleObject.TrayViews.Clear();

			persistibleObject.TrayViews.AddRange(
				GetTemplateTrayViews(persistibleObject.TrayId, persistibleObject.MemberId, false, context));

			// IsCustom is set only from the first, non-default lookup, so views that come from a
			// fallback leave it false.
			persistibleObject.IsCustom = persistibleObject.TrayViews.Count > 0;

			// A member with no rows of their own gets the shared non-default rows. When MemberId
			// is already Guid.Empty, that lookup just ran, so it is skipped.
			if (persistibleObject.TrayViews.Count == 0 && persistibleObject.MemberId != Guid.Empty)
			{
				persistibleObject.TrayViews.AddRange(
					GetTemplateTrayViews(persistibleObject.TrayId, Guid.Empty, false, context));
			}

			// If no rows have been found yet, the default rows for Guid.Empty are used.
			if (persistibleObject.TrayViews.Count == 0)
			{
				persistibleObject.TrayViews.AddRange(
					GetTemplateTrayViews(persistibleObject.TrayId, Guid.Empty, true, context));
			}
		}

		private static void ReadTemplateView(TemplateView templateView, IDataReader reader)
		{
			// The template's Name and Description come through a LEFT JOIN and can be DBNull;
			// Convert.ToString turns them into empty strings instead of throwing.
			templateView.Id = new Guid(Convert.ToString(reader["TemplateId"]));
			templateView.Name = Convert.ToString(reader["Name"]);
			templateView.Description = Convert.ToString(reader["Description"]);
		}

		protected override void UpdateImplementation(TemplateTrayView persistibleObject, DataAccessContext context)
		{
			// Format arguments are TenantId, TrayId and MemberId, used as {0}, {1} and {2}. Only
			// this member's rows in this tray are removed.
			DataAccessHelper.ExecuteNonQuery(String.Format(@"DELETE 
			FROM 
				[TemplateTrayView] 
			WHERE 
				[TemplateTrayId] = '{1}'
				AND [TenantId] = '{0}'
				AND [MemberId] = '{2}'", base.TenantId, persistibleObject.TrayId, persistibleObject.MemberId), context);

			// The loop index becomes Order, so a list of three views is stored as 0, 1 and 2, and
			// reading sorts by Order to give the same sequence back.
			for (int i = 0; i < persistibleObject.TrayViews.Count; i++)
			{
				TemplateView templateView = persistibleObject.TrayViews[i];

				DataAccessHelper.ExecuteNonQuery(String.Format(@"INSERT INTO 
				[TemplateTrayView]
				(
					[TemplateTrayId], 
					[MemberId], 
					[TemplateId], 
					[Order],
					[TenantId]
				)
				VALUES
				(
					'{0}',
					'{1}',
					'{2}',
					{3},
					'{4}'
				)", persistibleObject.TrayId, persistibleObject.MemberId,
					templateView.Id, i, TenantId), context);
			}
		}

		protected override void DropImplementation(TemplateTrayView persistibleObject, DataAccessContext context)
		{
		}

		public List<TemplateView> GetTemplateTrayViews(Guid trayId, Guid memberId, bool isDefault, DataAccessContext context)
		{
			var result = new List<TemplateView>();
			TemplateView templateView;
			// The isDefault flag selects default rows or user-defined rows. Results keep the
			// stored Order.
			using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(String.Format(
				@"SELECT [TemplateTrayView].*, [Name], [Description] 
					FROM 
						[TemplateTrayView]
						LEFT JOIN [SchemeView]
						ON [TemplateTrayView].[TemplateId] = [SchemeView].[SchemeId]
						AND [SchemeView].[TenantId] = '{0}'
					WHERE 
						[TemplateTrayId] = '{1}' 
						AND [MemberId] = '{2}' 
						AND [TemplateTrayView].[IsDefault] = {3} 
					ORDER BY [Order]", TenantId, trayId, memberId, DataAccessHelper.GetString(isDefault)), context))
			{

				while (reader.Read())
				{
					templateView = new TemplateView();
					ReadTemplateView(templateView, reader);
					result.Add(templateView);
				}
			}
			return result;
		}

		public List<TemplateView> GetTemplateTrayViewsRestrictedByPermission(Guid trayId, Guid memberId, bool isDefault,
			List<Guid> userRoles, List<List<Guid>> substitutedRoles, DataAccessContext context)
		{
			// Each role set becomes a parenthesised list. For example, user roles [A, A, B] become
			// "'A','B'" after de-duplication, so the filter reads "('A','B')".
			string rolesFilter = @"({0})";
			string query = 
				"SELECT " + 
					"{0}," + // SelectXmlField
					@"[SchemeView].[Template],
					[SchemeView].[Name],
					[SchemeView].[Description],
					[TemplateTrayView].[TemplateId]";
			// TenantId is filled in now. Later placeholders stay unresolved until the final Format
			// call.
			query += String.Format(
				@" FROM
					[TemplateTrayView]
					LEFT JOIN [SchemeView]
					ON [TemplateTrayView].[TemplateId] = [SchemeView].[SchemeId]
					AND [SchemeView].[TenantId] = '{0}'"
					, TenantId);
			query += @" 
						INNER JOIN [SchemeShareView] 
						ON [SchemeView].SchemeId = [SchemeShareView].SchemeId 
						AND [SchemeView].TenantId = [SchemeShareView].TenantId AND ([SchemeShareView].RoleId IN ";

			string roles = new DistinctCollection<string>(userRoles.ConvertAll(s => "'" + s.ToString() + "'"))
					.Join(",");

			query += String.Format(rolesFilter, roles);

			// Each substituted role set adds an OR clause, so a template shared with any of these
			// roles qualifies.
			for (int i = 0; i < substitutedRoles.Count; i++)
			{ 
				roles = new DistinctCollection<string>(substitutedRoles[i].ConvertAll(s => "'" + s.ToString() + "'")).Join(",");

				query = query + 
				                           @" OR [SchemeShareView].RoleId IN " + 
							String.Format(rolesFilter, roles);

			}

			// The leading ")" closes the "AND (" opened in the share join.
			query += @")
				WHERE 
					[TemplateTrayId] = '{1}' 
					AND [MemberId] = '{2}'
					AND [TemplateTrayView].[IsDefault] = {3} 
				ORDER BY [Order]";

			var result = new List<TemplateView>();
			using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(String.Format(query,
				DataAccessHelper.SelectXmlField("[Template]", "SchemeView"),
				trayId, memberId, DataAccessHelper.GetString(isDefault)
									), context))
			{

				while (reader.Read())
				{
					TemplateView templateView = new TemplateView();
					// Rows are read by TemplateViewDataAdapter.ReadView, which is given the XML
					// Template column selected above, instead of by the local ReadTemplateView.
					TemplateViewDataAdapter.ReadView(templateView, reader);
					result.Add(templateView);
				}
			}
			return result;
		}
	}
}
