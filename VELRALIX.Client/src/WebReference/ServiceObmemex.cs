namespace VELRALIX.Client.WebReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceObmemexSoap", Namespace="http://tempuri.org/")]
    public partial class ServiceObmemex : System.Web.Services.Protocols.SoapHttpClientProtocol {

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendMessage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] SendMessage([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] header, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] data, out int errorCode, out bool isExecException) {
            object[] results = this.Invoke("SendMessage", new object[] {
                        header,
                        data});
            errorCode = ((int)(results[1]));
            isExecException = ((bool)(results[2]));
            return ((byte[])(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMessageById", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(DataType="base64Binary")]
        public byte[][] GetMessageById([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] signedId, out int errorCode, out bool isExecException) {
            object[] results = this.Invoke("GetMessageById", new object[] {
                        signedId});
            errorCode = ((int)(results[1]));
            isExecException = ((bool)(results[2]));
            return ((byte[][])(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetNewMessages", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(DataType="base64Binary")]
        public byte[][] GetNewMessages([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign, string service, out int errorCode, out bool isExecException) {
            object[] results = this.Invoke("GetNewMessages", new object[] {
                        sign,
                        service});
            errorCode = ((int)(results[1]));
            isExecException = ((bool)(results[2]));
            return ((byte[][])(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ConfirmDelivery", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ConfirmDelivery([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] signedId, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] signedKey, out bool result, out bool isSignException, out int errorCode, out bool isExecException) {
            object[] results = this.Invoke("ConfirmDelivery", new object[] {
                        signedId,
                        signedKey});
            result = ((bool)(results[0]));
            isSignException = ((bool)(results[1]));
            errorCode = ((int)(results[2]));
            isExecException = ((bool)(results[3]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMessagesByPeriod", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(DataType="base64Binary")]
        public byte[][] GetMessagesByPeriod(string service, System.DateTime startDate, [System.Xml.Serialization.XmlIgnoreAttribute()] bool startDateSpecified, System.DateTime endDate, [System.Xml.Serialization.XmlIgnoreAttribute()] bool endDateSpecified, int status, [System.Xml.Serialization.XmlIgnoreAttribute()] bool statusSpecified, string sender, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] sign, out int errorCode, out bool isExecException) {
            object[] results = this.Invoke("GetMessagesByPeriod", new object[] {
                        service,
                        startDate,
                        startDateSpecified,
                        endDate,
                        endDateSpecified,
                        status,
                        statusSpecified,
                        sender,
                        sign});
            errorCode = ((int)(results[1]));
            isExecException = ((bool)(results[2]));
            return ((byte[][])(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSenderSignById", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(DataType="base64Binary")]
        public byte[][] GetSenderSignById([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] signedId, out int errorCode, out bool isExecException) {
            object[] results = this.Invoke("GetSenderSignById", new object[] {
                        signedId});
            errorCode = ((int)(results[1]));
            isExecException = ((bool)(results[2]));
            return ((byte[][])(results[0]));
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public partial class SendMessageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal SendMessageCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public partial class SendGroupMessageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal SendGroupMessageCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public partial class GetNewMessagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal GetNewMessagesCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public partial class GetMessageByIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal GetMessageByIdCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public partial class GetSenderSignByIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal GetSenderSignByIdCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public partial class GetMessagesByPeriodCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal GetMessagesByPeriodCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public partial class GetStatusByIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal GetStatusByIdCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public partial class GetStatusDescriptionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal GetStatusDescriptionCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public partial class RevokeMessageByIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal RevokeMessageByIdCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }

}
