/// <summary>
///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
/// </summary>
// Этот класс был создан автоматически классом StronglyTypedResourceBuilder
// с помощью такого средства, как ResGen или Visual Studio.
// Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
// с параметром /str или перестройте свой проект VS.
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class LocalizedStrings {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    /// <summary>
    ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
    /// </summary>
    public static global::System.Resources.ResourceManager GetResourceManager() {
        if (object.ReferenceEquals(resourceMan, null)) {
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(ResourceKeys.bfa(386165323), typeof(LocalizedStrings).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }
    
    /// <summary>
    ///   Переопределяет свойство CurrentUICulture текущего потока для всех
    ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
    /// </summary>
    public static global::System.Globalization.CultureInfo GetCulture() {
        return resourceCulture;
    }

    public static void SetCulture(global::System.Globalization.CultureInfo value) {
        resourceCulture = value;
    }

    public static System.Drawing.Bitmap GetImage1() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386165306), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText1() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165253), resourceCulture);
    }

    public static string GetText2() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165264), resourceCulture);
    }

    public static string GetText3() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165496), resourceCulture);
    }

    public static string GetText4() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165451), resourceCulture);
    }

    public static string GetText5() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165457), resourceCulture);
    }

    public static string GetText6() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165432), resourceCulture);
    }

    public static string GetText7() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165387), resourceCulture);
    }

    public static string GetText8() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165604), resourceCulture);
    }

    public static string GetText9() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165627), resourceCulture);
    }

    public static string GetText10() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165581), resourceCulture);
    }

    public static string GetText11() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165571), resourceCulture);
    }

    public static string GetText12() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165548), resourceCulture);
    }

    public static string GetText13() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165539), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage2() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386152907), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage3() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386165557), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage4() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386165532), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText14() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165755), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage5() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386152889), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage6() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386165725), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage7() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386165667), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage8() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386165653), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText15() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386164847), resourceCulture);
    }

    public static string GetText16() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386164852), resourceCulture);
    }

    public static string GetText17() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386164822), resourceCulture);
    }

    public static string GetText18() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386164771), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage9() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386153429), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage10() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386164737), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage11() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386164756), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Icon GetIcon1() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386164991), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }

    public static string GetText19() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386164977), resourceCulture);
    }

    public static string GetText20() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386164934), resourceCulture);
    }

    public static string GetText21() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386164909), resourceCulture);
    }

    public static string GetText22() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386164877), resourceCulture);
    }

    public static string GetText23() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386164882), resourceCulture);
    }

    public static string GetText24() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165106), resourceCulture);
    }

    public static string GetText25() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165080), resourceCulture);
    }

    public static string GetText26() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165046), resourceCulture);
    }

    public static string GetText27() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165013), resourceCulture);
    }

    public static string GetText28() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165192), resourceCulture);
    }

    public static string GetText29() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165201), resourceCulture);
    }

    public static string GetText30() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165176), resourceCulture);
    }

    public static string GetText31() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165139), resourceCulture);
    }

    public static string GetText32() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166395), resourceCulture);
    }

    public static string GetText33() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166312), resourceCulture);
    }

    public static string GetText34() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166284), resourceCulture);
    }

    public static string GetText35() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166498), resourceCulture);
    }

    public static string GetText36() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166475), resourceCulture);
    }

    public static string GetText37() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166432), resourceCulture);
    }

    public static string GetText38() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166409), resourceCulture);
    }

    public static string GetText39() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166630), resourceCulture);
    }

    public static string GetText40() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166614), resourceCulture);
    }

    public static string GetText41() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166581), resourceCulture);
    }

    public static string GetText42() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166760), resourceCulture);
    }

    public static string GetText43() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166770), resourceCulture);
    }

    public static string GetText44() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166692), resourceCulture);
    }

    public static string GetText45() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166705), resourceCulture);
    }

    public static string GetText46() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166658), resourceCulture);
    }

    public static string GetText47() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165856), resourceCulture);
    }

    public static string GetText48() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165829), resourceCulture);
    }

    public static string GetText49() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165804), resourceCulture);
    }

    public static string GetText50() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165808), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage12() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386165783), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText51() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165989), resourceCulture);
    }

    public static string GetText52() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165967), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage13() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386165976), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage14() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386165929), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText53() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386165936), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage15() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386165891), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage16() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386165904), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText54() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166140), resourceCulture);
    }

    public static string GetText55() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166109), resourceCulture);
    }

    public static string GetText56() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166050), resourceCulture);
    }

    public static string GetText57() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166016), resourceCulture);
    }

    public static string GetText58() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166252), resourceCulture);
    }

    public static string GetText59() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166259), resourceCulture);
    }

    public static string GetText60() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166225), resourceCulture);
    }

    public static string GetText61() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166196), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage17() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386166154), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText62() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386166175), resourceCulture);
    }

    public static string GetText63() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159207), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage18() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386153230), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage19() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386159216), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage20() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386159196), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText64() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159164), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage21() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386159115), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage22() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386153279), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage23() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386159133), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage24() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386159337), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText65() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159305), resourceCulture);
    }

    public static string GetText66() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159316), resourceCulture);
    }

    public static string GetText67() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159290), resourceCulture);
    }

    public static string GetText68() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159243), resourceCulture);
    }

    public static string GetText69() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159260), resourceCulture);
    }

    public static string GetText70() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159254), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage25() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386159467), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText71() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159486), resourceCulture);
    }

    public static string GetText72() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159432), resourceCulture);
    }

    public static string GetText73() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159407), resourceCulture);
    }

    public static string GetText74() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386169053), resourceCulture);
    }

    public static string GetText75() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159417), resourceCulture);
    }

    public static string GetText76() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159363), resourceCulture);
    }

    public static string GetText77() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159376), resourceCulture);
    }

    public static string GetText78() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159609), resourceCulture);
    }

    public static string GetText79() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159567), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage26() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386159555), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage27() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386159571), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage28() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386159527), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText80() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159540), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage29() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386159509), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText81() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386158718), resourceCulture);
    }

    public static string GetText82() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386158670), resourceCulture);
    }

    public static string GetText83() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386158676), resourceCulture);
    }

    public static string GetText84() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386158650), resourceCulture);
    }

    public static string GetText85() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386158612), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage30() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386158837), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage31() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386158789), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText86() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386158805), resourceCulture);
    }

    public static string GetText87() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386158780), resourceCulture);
    }

    public static string GetText88() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386158720), resourceCulture);
    }

    public static string GetText89() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386158740), resourceCulture);
    }

    public static string GetText90() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386158948), resourceCulture);
    }

    public static string GetText91() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386158964), resourceCulture);
    }

    public static string GetText92() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386158916), resourceCulture);
    }

    public static string GetText93() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386158938), resourceCulture);
    }

    public static string GetText94() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386140216), resourceCulture);
    }

    public static string GetText95() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386158891), resourceCulture);
    }

    public static string GetText96() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386158896), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage32() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386158848), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage33() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386158871), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText97() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159077), resourceCulture);
    }

    public static string GetText98() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159102), resourceCulture);
    }

    public static string GetText99() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159090), resourceCulture);
    }

    public static string GetText100() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159045), resourceCulture);
    }

    public static string GetText101() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159063), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage34() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386159038), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage35() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386158990), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText102() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159006), resourceCulture);
    }

    public static string GetText103() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160232), resourceCulture);
    }

    public static string GetText104() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160251), resourceCulture);
    }

    public static string GetText105() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160207), resourceCulture);
    }

    public static string GetText106() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160217), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage36() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386160167), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText107() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160143), resourceCulture);
    }

    public static string GetText108() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160145), resourceCulture);
    }

    public static string GetText109() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160354), resourceCulture);
    }

    public static string GetText110() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160328), resourceCulture);
    }

    public static string GetText111() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160298), resourceCulture);
    }

    public static string GetText112() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160284), resourceCulture);
    }

    public static string GetText113() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160491), resourceCulture);
    }

    public static string GetText114() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160511), resourceCulture);
    }

    public static string GetText115() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160452), resourceCulture);
    }

    public static string GetText116() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160473), resourceCulture);
    }

    public static string GetText117() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160425), resourceCulture);
    }

    public static string GetText118() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160439), resourceCulture);
    }

    public static string GetText119() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160391), resourceCulture);
    }

    public static string GetText120() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160407), resourceCulture);
    }

    public static string GetText121() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160613), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage37() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386160590), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage38() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386160602), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage39() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386168945), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText122() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160547), resourceCulture);
    }

    public static string GetText123() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160526), resourceCulture);
    }

    public static string GetText124() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160540), resourceCulture);
    }

    public static string GetText125() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160531), resourceCulture);
    }

    public static string GetText126() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159713), resourceCulture);
    }

    public static string GetText127() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159685), resourceCulture);
    }

    public static string GetText128() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159675), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage40() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386138915), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText129() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386139187), resourceCulture);
    }

    public static string GetText130() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159640), resourceCulture);
    }

    public static string GetText131() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159846), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage41() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386159822), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText132() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159825), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage42() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386159796), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText133() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159770), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage43() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386159988), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText134() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159947), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage44() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386159962), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText135() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159910), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage45() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386159886), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText136() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386159898), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage46() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386160098), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText137() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160115), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage47() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386160092), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage48() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386160082), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage49() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386160061), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage50() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386160015), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText138() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160016), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage51() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386161265), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage52() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386161219), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText139() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161193), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage53() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386161203), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText140() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161183), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage54() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386161383), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage55() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386161398), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText141() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161345), resourceCulture);
    }

    public static string GetText142() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161324), resourceCulture);
    }

    public static string GetText143() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161319), resourceCulture);
    }

    public static string GetText144() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161336), resourceCulture);
    }

    public static string GetText145() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161293), resourceCulture);
    }

    public static string GetText146() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161296), resourceCulture);
    }

    public static string GetText147() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161522), resourceCulture);
    }

    public static string GetText148() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161495), resourceCulture);
    }

    public static string GetText149() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161423), resourceCulture);
    }

    public static string GetText150() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161425), resourceCulture);
    }

    public static string GetText151() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161660), resourceCulture);
    }

    public static string GetText152() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161605), resourceCulture);
    }

    public static string GetText153() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161617), resourceCulture);
    }

    public static string GetText154() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161578), resourceCulture);
    }

    public static string GetText155() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161591), resourceCulture);
    }

    public static string GetText156() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161537), resourceCulture);
    }

    public static string GetText157() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161556), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage56() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386160738), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText158() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160759), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage57() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386140399), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText159() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160726), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage58() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386160677), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage59() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386167185), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage60() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386160694), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText160() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386139362), resourceCulture);
    }

    public static string GetText161() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160641), resourceCulture);
    }

    public static string GetText162() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160894), resourceCulture);
    }

    public static string GetText163() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160862), resourceCulture);
    }

    public static string GetText164() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160809), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage61() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386160769), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText165() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160789), resourceCulture);
    }

    public static string GetText166() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160995), resourceCulture);
    }

    public static string GetText167() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160975), resourceCulture);
    }

    public static string GetText168() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160982), resourceCulture);
    }

    public static string GetText169() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386160930), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage62() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386160911), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage63() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386160898), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText170() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386153333), resourceCulture);
    }

    public static string GetText171() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161135), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage64() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386161092), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage65() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386161111), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText172() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386151337), resourceCulture);
    }

    public static string GetText173() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161057), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage66() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386161073), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText174() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161034), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage67() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386161045), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage68() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386162273), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText175() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162295), resourceCulture);
    }

    public static string GetText176() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162244), resourceCulture);
    }

    public static string GetText177() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162223), resourceCulture);
    }

    public static string GetText178() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162236), resourceCulture);
    }

    public static string GetText179() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162190), resourceCulture);
    }

    public static string GetText180() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162200), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage69() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386163528), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText181() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162403), resourceCulture);
    }

    public static string GetText182() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162419), resourceCulture);
    }

    public static string GetText183() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162370), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage70() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386162348), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage71() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386162337), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage72() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386162359), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText184() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162305), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage73() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386162535), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText185() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162550), resourceCulture);
    }

    public static string GetText186() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162517), resourceCulture);
    }

    public static string GetText187() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162469), resourceCulture);
    }

    public static string GetText188() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162490), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage74() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386162435), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage75() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386162455), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText189() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162666), resourceCulture);
    }

    public static string GetText190() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162681), resourceCulture);
    }

    public static string GetText191() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162639), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage76() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386162647), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText192() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162602), resourceCulture);
    }

    public static string GetText193() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162619), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage77() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386141866), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage78() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386169777), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText194() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162570), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage79() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386162585), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText195() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161772), resourceCulture);
    }

    public static string GetText196() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161787), resourceCulture);
    }

    public static string GetText197() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161740), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage80() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386161745), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText198() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161701), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage81() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386152913), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage82() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386161723), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage83() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386161692), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText199() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161909), resourceCulture);
    }

    public static string GetText200() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161866), resourceCulture);
    }

    public static string GetText201() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161836), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage84() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386168423), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage85() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386161851), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage86() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386168749), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage87() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386161797), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText202() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386153281), resourceCulture);
    }

    public static string GetText203() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161811), resourceCulture);
    }

    public static string GetText204() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162036), resourceCulture);
    }

    public static string GetText205() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162013), resourceCulture);
    }

    public static string GetText206() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386161976), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage88() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386153298), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage89() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386161923), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText207() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162153), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage90() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386162165), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText208() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162135), resourceCulture);
    }

    public static string GetText209() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386152959), resourceCulture);
    }

    public static string GetText210() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386162083), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage91() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386168436), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage92() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386162059), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage93() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386168665), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage94() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386162066), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage95() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386167858), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage96() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386167827), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText211() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386155121), resourceCulture);
    }

    public static string GetText212() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386155089), resourceCulture);
    }

    public static string GetText213() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386155050), resourceCulture);
    }

    public static string GetText214() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386155060), resourceCulture);
    }

    public static string GetText215() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386155010), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage97() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386155239), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText216() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386155253), resourceCulture);
    }

    public static string GetText217() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386155226), resourceCulture);
    }

    public static string GetText218() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386155191), resourceCulture);
    }

    public static string GetText219() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386155141), resourceCulture);
    }

    public static string GetText220() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386155372), resourceCulture);
    }

    public static string GetText221() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386155379), resourceCulture);
    }

    public static string GetText222() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386155332), resourceCulture);
    }

    public static string GetText223() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386155349), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage98() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386155316), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage99() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386155273), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText224() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386155290), resourceCulture);
    }

    public static string GetText225() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386155515), resourceCulture);
    }

    public static string GetText226() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386155473), resourceCulture);
    }

    public static string GetText227() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386155455), resourceCulture);
    }

    public static string GetText228() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386155399), resourceCulture);
    }

    public static string GetText229() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386154597), resourceCulture);
    }

    public static string GetText230() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386154561), resourceCulture);
    }

    public static string GetText231() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386154529), resourceCulture);
    }

    public static string GetText232() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386154504), resourceCulture);
    }

    public static string GetText233() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386154744), resourceCulture);
    }

    public static string GetText234() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386154738), resourceCulture);
    }

    public static string GetText235() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386154713), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage100() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386140199), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage101() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386154670), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage102() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386153418), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage103() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386154687), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText236() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386154631), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage104() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386154877), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText237() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386154845), resourceCulture);
    }

    public static string GetText238() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386154789), resourceCulture);
    }

    public static string GetText239() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386154765), resourceCulture);
    }

    public static string GetText240() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386154753), resourceCulture);
    }

    public static string GetText241() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386154770), resourceCulture);
    }

    public static string GetText242() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386155007), resourceCulture);
    }

    public static string GetText243() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386154952), resourceCulture);
    }

    public static string GetText244() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386154965), resourceCulture);
    }

    public static string GetText245() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386154916), resourceCulture);
    }

    public static string GetText246() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386154931), resourceCulture);
    }

    public static string GetText247() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386154899), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage105() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386153460), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText248() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386156155), resourceCulture);
    }

    public static string GetText249() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386156076), resourceCulture);
    }

    public static string GetText250() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386156090), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage106() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386156039), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText251() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386156266), resourceCulture);
    }

    public static string GetText252() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386156276), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage107() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386156243), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage108() {
        object obj = GetResourceManager().GetObject(ResourceKeys.bfa(386140191), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText253() {
        return GetResourceManager().GetString(ResourceKeys.bfa(386156194), resourceCulture);
    }
}
