/*
 * Registers the site's stylesheet and script bundles with System.Web.Optimization so pages can
 * reference each group under one virtual path. Every bundle path and every included file path is
 * resolved at call time through StringResources.LookupString from a numeric key. Three style
 * bundles and eight script bundles are built and added in a fixed sequence. Optimizations are
 * switched on only after every bundle is registered.
 */
namespace Fennorix.SAM.Mvc.Site
{
	using BundleTransformer.Core.Transformers;
	using Fennorix.Shared.Mvc.Site.Helpers;
	using System.Web.Optimization;

	/// <summary>
	/// Holds no state; its one method must run before any page asks for a bundle, since bundle
	/// paths resolve only once they are in the collection.
	/// </summary>
	public class BundleConfig
	{
		/// <summary>
		/// Mutates the passed collection by adding eleven bundles and flips the global optimization
		/// switch. Calling it twice would add the same bundle paths again.
		/// </summary>
		public static void RegisterBundles(BundleCollection bundles)
		{
			// A single StyleTransformer instance is created here and attached to two style bundles
			// below, so both share its configuration.
			var cssTransformer = new StyleTransformer();
			var jsTransformer = new ScriptTransformer();

			// Each LookupString call yields a virtual path. The first yields the bundle's own path
			// and the rest yield the files included in it, concatenated in the order listed.
			var coreStyle = new StyleBundle(StringResources.LookupString(1561924373))
						.Include(StringResources.LookupString(1561924411),
							StringResources.LookupString(1561924428),
							StringResources.LookupString(1561924493),
							StringResources.LookupString(1561924575),
							StringResources.LookupString(1561924603),
							StringResources.LookupString(1561923590),
							StringResources.LookupString(1561923662),
							StringResources.LookupString(1561923726),
							StringResources.LookupString(1561923783),
							StringResources.LookupString(1561923871),
							StringResources.LookupString(1561923881),
							StringResources.LookupString(1561923956),
							StringResources.LookupString(1561924025),
							StringResources.LookupString(1561924094),
							StringResources.LookupString(1561925129),
							StringResources.LookupString(1561925193));
			// Appends the shared transformer after whatever transforms StyleBundle already
			// carries, so it runs on this bundle's combined output.
			coreStyle.Transforms.Add(cssTransformer);
			bundles.Add(coreStyle);

			// This style bundle is added inline and is not given the shared StyleTransformer, so
			// it keeps only the transforms its constructor sets up.
			bundles.Add(new StyleBundle(StringResources.LookupString(1561925268))
						  .Include(StringResources.LookupString(1561925307),
							  StringResources.LookupString(1561925368),
							  StringResources.LookupString(1561925435)));

			// Despite its variable name, this is a StyleBundle holding twelve style entries. It
			// receives the same transformer instance as the first style bundle.
			var cssMgmJs = new StyleBundle(StringResources.LookupString(1561925530))
						.Include(StringResources.LookupString(1561925553),
							StringResources.LookupString(1561925571),
							StringResources.LookupString(1561924621),
							StringResources.LookupString(1561924695),
							StringResources.LookupString(1561924714),
							StringResources.LookupString(1561924792),
							StringResources.LookupString(1561924811),
							StringResources.LookupString(1561924874),
							StringResources.LookupString(1561924946),
							StringResources.LookupString(1561925009),
							StringResources.LookupString(1561925069),
							StringResources.LookupString(1561926201));
			cssMgmJs.Transforms.Add(cssTransformer);
			bundles.Add(cssMgmJs);

			// JsBundle and ForceOrdered come from the shared helpers namespace. Each script bundle
			// below follows the pattern of building, optionally passing through ForceOrdered, then
			// adding.
			var jsBundle1 = new JsBundle(StringResources.LookupString(1561926271))
					.Include(StringResources.LookupString(1561926299),
							StringResources.LookupString(1561926304),
							StringResources.LookupString(1561926377),
							StringResources.LookupString(1561926456),
							StringResources.LookupString(1561926469),
							StringResources.LookupString(1561926555),
							StringResources.LookupString(1561926580),
							StringResources.LookupString(1561926610),
							StringResources.LookupString(1561925645));

			// The bundle is registered via ForceOrdered's result rather than the original
			// variable, so any change ForceOrdered makes is what the collection sees.
			bundles.Add(jsBundle1.ForceOrdered());

			// The largest script bundle so far, with thirty-one entries. Its registration also
			// goes through ForceOrdered.
			var jsBundle2 = new JsBundle(StringResources.LookupString(1561925664))
					.Include(StringResources.LookupString(1561925701),
								StringResources.LookupString(1561925774),
								StringResources.LookupString(1561925797),
								StringResources.LookupString(1561925883),
								StringResources.LookupString(1561925907),
								StringResources.LookupString(1561925927),
								StringResources.LookupString(1561926012),
								StringResources.LookupString(1561926035),
								StringResources.LookupString(1561926109),
								StringResources.LookupString(1561926125),
								StringResources.LookupString(1561927179),
								StringResources.LookupString(1561927200),
								StringResources.LookupString(1561927286),
								StringResources.LookupString(1561927300),
								StringResources.LookupString(1561927382),
								StringResources.LookupString(1561927393),
								StringResources.LookupString(1561927479),
								StringResources.LookupString(1561927504),
								StringResources.LookupString(1561927525),
								StringResources.LookupString(1561927615),
								StringResources.LookupString(1561927635),
								StringResources.LookupString(1561927657),
								StringResources.LookupString(1561926659),
								StringResources.LookupString(1561926747),
								StringResources.LookupString(1561926765),
								StringResources.LookupString(1561926795),
								StringResources.LookupString(1561926817),
								StringResources.LookupString(1561926905),
								StringResources.LookupString(1561926917),
								StringResources.LookupString(1561926949),
								StringResources.LookupString(1561927025));

			bundles.Add(jsBundle2.ForceOrdered());

			// A one-file bundle that is added without ForceOrdered.
			var jsBundle3 = new JsBundle(StringResources.LookupString(1561927057))
					.Include(StringResources.LookupString(1561927102));

			bundles.Add(jsBundle3);

			// Ten script entries, registered through ForceOrdered.
			var jsBundle4 = new JsBundle(StringResources.LookupString(1561927112))
					.Include(StringResources.LookupString(1561927154),
								StringResources.LookupString(1561920047),
								StringResources.LookupString(1561920098),
								StringResources.LookupString(1561920209),
								StringResources.LookupString(1561920309),
								StringResources.LookupString(1561920378),
								StringResources.LookupString(1561920478),
								StringResources.LookupString(1561919536),
								StringResources.LookupString(1561919634),
								StringResources.LookupString(1561919727));

			bundles.Add(jsBundle4.ForceOrdered());

			// These four lookup keys recur in later bundles. Changing what they resolve to affects
			// every bundle that lists them.
			var jsBundle5 = new JsBundle(StringResources.LookupString(1561919785))
					.Include(StringResources.LookupString(1561919823),
								StringResources.LookupString(1561919925),
								StringResources.LookupString(1561921049),
								StringResources.LookupString(1561921058));

			// Like the third script bundle, this one skips ForceOrdered.
			bundles.Add(jsBundle5);

			var jsBundle6 = new JsBundle(StringResources.LookupString(1561921183))
					.Include(StringResources.LookupString(1561921206));

			bundles.Add(jsBundle6.ForceOrdered());

			// Reuses three keys from the fifth bundle (in a different sequence) and one key from
			// the first. The same files can therefore be served inside more than one bundle.
			var jsBundle7 = new JsBundle(StringResources.LookupString(1561921219))
					.Include(StringResources.LookupString(1561921305),
								StringResources.LookupString(1561921372),
								StringResources.LookupString(1561921389),
								StringResources.LookupString(1561921049),
								StringResources.LookupString(1561919823),
								StringResources.LookupString(1561919925),
								StringResources.LookupString(1561926610),
								StringResources.LookupString(1561921463),
								StringResources.LookupString(1561921531));

			bundles.Add(jsBundle7.ForceOrdered());

			// Thirty-six script entries, listed in the sequence they should be combined in.
			var jsBundle8 = new JsBundle(StringResources.LookupString(1561920568))
					.Include(StringResources.LookupString(1561920602),
								StringResources.LookupString(1561920622),
								StringResources.LookupString(1561920701),
								StringResources.LookupString(1561920717),
								StringResources.LookupString(1561920737),
								StringResources.LookupString(1561920827),
								StringResources.LookupString(1561920836),
								StringResources.LookupString(1561920910),
								StringResources.LookupString(1561920988),
								StringResources.LookupString(1561921001),
								StringResources.LookupString(1561922107),
								StringResources.LookupString(1561922112),
								StringResources.LookupString(1561922189),
								StringResources.LookupString(1561922269),
								StringResources.LookupString(1561922278),
								StringResources.LookupString(1561922355),
								StringResources.LookupString(1561922374),
								StringResources.LookupString(1561922454),
								StringResources.LookupString(1561922473),
								StringResources.LookupString(1561922499),
								StringResources.LookupString(1561921544),
								StringResources.LookupString(1561921625),
								StringResources.LookupString(1561921634),
								StringResources.LookupString(1561921715),
								StringResources.LookupString(1561921791),
								StringResources.LookupString(1561921810),
								StringResources.LookupString(1561921830),
								StringResources.LookupString(1561921915),
								StringResources.LookupString(1561921920),
								StringResources.LookupString(1561922003),
								StringResources.LookupString(1561922017),
								StringResources.LookupString(1561923129),
								StringResources.LookupString(1561923145),
								StringResources.LookupString(1561923221),
								StringResources.LookupString(1561923240),
								StringResources.LookupString(1561923315));

			bundles.Add(jsBundle8.ForceOrdered());

			// Forces bundling and minification on even when the application runs with debug
			// compilation. Pages then receive combined bundle URLs rather than individual file
			// references.
			BundleTable.EnableOptimizations = true;
		}
	}
}
