namespace melnetra.xamarin.Droid.WebReference {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    
    
    /// <remarks>
    /// SOAP 1.1 client of ServiceLanguage.asmx; each operation answers the rows as a flat string[].
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceLanguageSoap", Namespace="http://tempuri.org/")]
    public partial class ServiceLanguage : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public ServiceLanguage() {
            this.Url = "https://langservice.example/SqlService/ServiceLanguage.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetVersion", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetVersion(string host, string user, string password) {
            object[] results = this.Invoke("GetVersion", new object[] {
                        host, user, password});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLanguage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetLanguage(string host, string user, string password) {
            object[] results = this.Invoke("GetLanguage", new object[] {
                        host, user, password});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLangLogin", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetLangLogin(string host, string user, string password) {
            object[] results = this.Invoke("GetLangLogin", new object[] {
                        host, user, password});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLangMenu", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetLangMenu(string host, string user, string password) {
            object[] results = this.Invoke("GetLangMenu", new object[] {
                        host, user, password});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetVersionLast", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetVersionLast(string verId, string verNo, string host, string user, string password) {
            object[] results = this.Invoke("GetVersionLast", new object[] {
                        verId, verNo, host, user, password});
            return ((string[])(results[0]));
        }
    }
    
    // What the completed-event delegates of ServiceLanguage.cs carry. ControlAccess calls the
    // service synchronously, so nothing raises those events or reads these.
    public partial class GetVersionCompletedEventArgs : System.EventArgs { }
    public partial class GetLanguageCompletedEventArgs : System.EventArgs { }
    public partial class GetLangLoginCompletedEventArgs : System.EventArgs { }
    public partial class GetLangMenuCompletedEventArgs : System.EventArgs { }
    public partial class GetVersionLastCompletedEventArgs : System.EventArgs { }
}
