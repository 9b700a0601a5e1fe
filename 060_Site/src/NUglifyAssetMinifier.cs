using System;

using BundleTransformer.Core;
using BundleTransformer.Core.Assets;
using BundleTransformer.Core.Minifiers;
using BundleTransformer.Core.Transformers;
using BundleTransformer.NUglify.Minifiers;

using Qframework.Common;


/// <summary>
/// The .min.js-files generation via NUglify minifier implementation from 3rd-party module.
/// </summary>
internal sealed class NUglifyAssetMinifier : IMinifier
{
  /// <summary>
  /// The JavaScript minifier.
  /// </summary>
  private readonly NUglifyJsMinifier jsMinifier = new NUglifyJsMinifier();

  /// <summary>
  /// Initializes a new instance of the <see cref="NUglifyAssetMinifier" /> class.
  /// </summary>
  public NUglifyAssetMinifier()
  {
  }

  /// <summary>
  /// Processes an instance of the <see cref="IAsset" /> implementation by JavaScript minifier.
  /// </summary>
  /// <param name="asset">
  /// The instance of the <see cref="IAsset" /> implementation.
  /// </param>
  /// <returns>An instance of the <see cref="IAsset" /> implementation.</returns>
  public IAsset Minify(IAsset asset)
  {
    // Every exception is caught, so a script NUglify cannot minify never stops bundle generation.
    try
    {
      return this.jsMinifier.Minify(asset);
    }
    catch (Exception ex)
    {
      // The failure is traced rather than rethrown, so it stays visible while the page still gets
      // its scripts.
      Tracer.Instance.Trace(ex);

      // Falls back to the unminified asset, so the bundle serves working script that is only
      // larger.
      return asset;
    }
  }

  /// <summary>
  /// Processes a collection of <see cref="IAsset" /> implementations by JavaScript minifier.
  /// </summary>
  /// <param name="assets">
  /// The collection of <see cref="IAsset" /> implementations.
  /// </param>
  /// <returns>A collection of <see cref="IAsset" /> implementations.</returns>
  public System.Collections.Generic.IList<IAsset> Minify(System.Collections.Generic.IList<IAsset> assets)
  {
    try
    {
      return this.jsMinifier.Minify(assets);
    }
    catch (Exception ex)
    {
      Tracer.Instance.Trace(ex);
      // The whole input list comes back unminified, so one failing asset leaves every asset in
      // this batch unminified.
      return assets;
    }
  }
}
