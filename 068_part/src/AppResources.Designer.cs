/// <summary>
///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
/// </summary>
// Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
// à l'aide d'un outil, tel que ResGen ou Visual Studio.
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class AppResources {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    /// <summary>
    ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
    /// </summary>
    public static global::System.Resources.ResourceManager GetResourceManager() {
        if (object.ReferenceEquals(resourceMan, null)) {
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Fennorix.Application.Bpa.Properties.Resources", typeof(AppResources).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }
    
    /// <summary>
    ///   Retourne la culture utilisée pour les recherches de ressources.
    /// </summary>
    public static global::System.Globalization.CultureInfo GetResourceCulture() {
        return resourceCulture;
    }
    
    /// <summary>
    ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
    ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
    /// </summary>
    public static void SetResourceCulture(global::System.Globalization.CultureInfo value) {
        resourceCulture = value;
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource1() {
        object obj = GetResourceManager().GetObject("BitmapResource1", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource2() {
        return GetResourceManager().GetString("StringResource2", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource2() {
        object obj = GetResourceManager().GetObject("BitmapResource2", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Icon.
    /// </summary>
    public static System.Drawing.Icon GetIconResource() {
        object obj = GetResourceManager().GetObject("IconResource", resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource1() {
        return GetResourceManager().GetString("StringResource1", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource3() {
        return GetResourceManager().GetString("StringResource3", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource4() {
        return GetResourceManager().GetString("StringResource4", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource5() {
        return GetResourceManager().GetString("StringResource5", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource6() {
        return GetResourceManager().GetString("StringResource6", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource7() {
        return GetResourceManager().GetString("StringResource7", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource8() {
        return GetResourceManager().GetString("StringResource8", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource3() {
        object obj = GetResourceManager().GetObject("BitmapResource3", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource4() {
        object obj = GetResourceManager().GetObject("BitmapResource4", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource5() {
        object obj = GetResourceManager().GetObject("BitmapResource5", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource6() {
        object obj = GetResourceManager().GetObject("BitmapResource6", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource7() {
        object obj = GetResourceManager().GetObject("BitmapResource7", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource8() {
        object obj = GetResourceManager().GetObject("BitmapResource8", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource9() {
        return GetResourceManager().GetString("StringResource9", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource10() {
        return GetResourceManager().GetString("StringResource10", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource11() {
        return GetResourceManager().GetString("StringResource11", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource12() {
        return GetResourceManager().GetString("StringResource12", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource13() {
        return GetResourceManager().GetString("StringResource13", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource14() {
        return GetResourceManager().GetString("StringResource14", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource15() {
        return GetResourceManager().GetString("StringResource15", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource16() {
        return GetResourceManager().GetString("StringResource16", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource17() {
        return GetResourceManager().GetString("StringResource17", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource18() {
        return GetResourceManager().GetString("StringResource18", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource19() {
        return GetResourceManager().GetString("StringResource19", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource20() {
        return GetResourceManager().GetString("StringResource20", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource21() {
        return GetResourceManager().GetString("StringResource21", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource22() {
        return GetResourceManager().GetString("StringResource22", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource23() {
        return GetResourceManager().GetString("StringResource23", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource24() {
        return GetResourceManager().GetString("StringResource24", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource9() {
        object obj = GetResourceManager().GetObject("BitmapResource9", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource10() {
        object obj = GetResourceManager().GetObject("BitmapResource10", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource25() {
        return GetResourceManager().GetString("StringResource25", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource26() {
        return GetResourceManager().GetString("StringResource26", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource11() {
        object obj = GetResourceManager().GetObject("BitmapResource11", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource12() {
        object obj = GetResourceManager().GetObject("BitmapResource12", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée semblable au nom de l'application.
    /// </summary>
    public static string GetStringResource27() {
        return GetResourceManager().GetString("AppNameLabel", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource13() {
        object obj = GetResourceManager().GetObject("BitmapResource13", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource14() {
        object obj = GetResourceManager().GetObject("BitmapResource14", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource15() {
        object obj = GetResourceManager().GetObject("BitmapResource15", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource16() {
        object obj = GetResourceManager().GetObject("BitmapResource16", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource17() {
        object obj = GetResourceManager().GetObject("Refresh", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource28() {
        return GetResourceManager().GetString("StringResource28", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource18() {
        object obj = GetResourceManager().GetObject("BitmapResource18", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource19() {
        object obj = GetResourceManager().GetObject("BitmapResource19", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource29() {
        return GetResourceManager().GetString("StringResource29", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource30() {
        return GetResourceManager().GetString("StringResource30", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource31() {
        return GetResourceManager().GetString("StringResource31", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource32() {
        return GetResourceManager().GetString("StringResource32", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource20() {
        object obj = GetResourceManager().GetObject("OnHold", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource21() {
        object obj = GetResourceManager().GetObject("BitmapResource21", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource22() {
        object obj = GetResourceManager().GetObject("BitmapResource22", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée pour les erreurs techniques de la couche de transport.
    /// </summary>
    public static string GetStringResource33() {
        return GetResourceManager().GetString("TechnicalExceptionTransportLayer", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource34() {
        return GetResourceManager().GetString("StringResource34", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource35() {
        return GetResourceManager().GetString("StringResource35", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource36() {
        return GetResourceManager().GetString("StringResource36", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource37() {
        return GetResourceManager().GetString("StringResource37", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource38() {
        return GetResourceManager().GetString("StringResource38", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée pour les exceptions non gérées.
    /// </summary>
    public static string GetStringResource39() {
        return GetResourceManager().GetString("TraceSourceThreadException", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une chaîne localisée.
    /// </summary>
    public static string GetStringResource40() {
        return GetResourceManager().GetString("StringResource40", resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap GetBitmapResource23() {
        object obj = GetResourceManager().GetObject("BitmapResource23", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
}
