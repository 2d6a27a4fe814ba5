namespace LocalServiceManager.BiometricService {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="VerifyCOM", WrapperNamespace="Arko.BiometricService", IsWrapped=true)]
    public class VerifyCOMRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Arko.BiometricService", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Template;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Arko.BiometricService", Order=1)]
        public string[] Ids;
        
        public VerifyCOMRequest() {
        }
        
        public VerifyCOMRequest(byte[] Template, string[] Ids) {
            this.Template = Template;
            this.Ids = Ids;
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1064.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Arko.BiometricService")]
    public class MatchingResult : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string idField;
        
        private string ownerIdField;
        
        private string ownerField;
        
        private int scoreField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.RaisePropertyChanged("Id");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string OwnerId {
            get {
                return this.ownerIdField;
            }
            set {
                this.ownerIdField = value;
                this.RaisePropertyChanged("OwnerId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Owner {
            get {
                return this.ownerField;
            }
            set {
                this.ownerField = value;
                this.RaisePropertyChanged("Owner");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int Score {
            get {
                return this.scoreField;
            }
            set {
                this.scoreField = value;
                this.RaisePropertyChanged("Score");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="VerifyOwner", WrapperNamespace="Arko.BiometricService", IsWrapped=true)]
    public class VerifyOwnerRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Arko.BiometricService", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Template;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Arko.BiometricService", Order=1)]
        public string Id;
        
        public VerifyOwnerRequest() {
        }
        
        public VerifyOwnerRequest(byte[] Template, string Id) {
            this.Template = Template;
            this.Id = Id;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Verify", WrapperNamespace="Arko.BiometricService", IsWrapped=true)]
    public class VerifyRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Arko.BiometricService", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Template;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Arko.BiometricService", Order=1)]
        public string[] Ids;
        
        public VerifyRequest() {
        }
        
        public VerifyRequest(byte[] Template, string[] Ids) {
            this.Template = Template;
            this.Ids = Ids;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="VerifyCOMResponse", WrapperNamespace="Arko.BiometricService", IsWrapped=true)]
    public class VerifyCOMResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Arko.BiometricService", Order=0)]
        public string VerifyCOMResult;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IdentifyCOM", WrapperNamespace="Arko.BiometricService", IsWrapped=true)]
    public class IdentifyCOMRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Arko.BiometricService", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Template;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IdentifyCOMResponse", WrapperNamespace="Arko.BiometricService", IsWrapped=true)]
    public class IdentifyCOMResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Arko.BiometricService", Order=0)]
        public string IdentifyCOMResult;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="VerifyOwnerResponse", WrapperNamespace="Arko.BiometricService", IsWrapped=true)]
    public class VerifyOwnerResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Arko.BiometricService", Order=0)]
        public LocalServiceManager.BiometricService.MatchingResult VerifyOwnerResult;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="VerifyResponse", WrapperNamespace="Arko.BiometricService", IsWrapped=true)]
    public class VerifyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Arko.BiometricService", Order=0)]
        public LocalServiceManager.BiometricService.MatchingResult VerifyResult;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Identify", WrapperNamespace="Arko.BiometricService", IsWrapped=true)]
    public class IdentifyRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Arko.BiometricService", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Template;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IdentifyResponse", WrapperNamespace="Arko.BiometricService", IsWrapped=true)]
    public class IdentifyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Arko.BiometricService", Order=0)]
        public LocalServiceManager.BiometricService.MatchingResult IdentifyResult;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class FingerMatcherSoapClient : System.ServiceModel.ClientBase<LocalServiceManager.BiometricService.FingerMatcherSoap>, LocalServiceManager.BiometricService.FingerMatcherSoap {
                
        public FingerMatcherSoapClient() {
        }
        
        public FingerMatcherSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public FingerMatcherSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FingerMatcherSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FingerMatcherSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string Test() {
            return base.Channel.Test();
        }
        
        public bool Ping() {
            return base.Channel.Ping();
        }
             
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LocalServiceManager.BiometricService.VerifyCOMResponse LocalServiceManager.BiometricService.FingerMatcherSoap.VerifyCOM(LocalServiceManager.BiometricService.VerifyCOMRequest request) {
            return base.Channel.VerifyCOM(request);
        }
        
        public string VerifyCOM(byte[] Template, string[] Ids) {
            LocalServiceManager.BiometricService.VerifyCOMRequest inValue = new LocalServiceManager.BiometricService.VerifyCOMRequest();
            inValue.Template = Template;
            inValue.Ids = Ids;
            LocalServiceManager.BiometricService.VerifyCOMResponse retVal = ((LocalServiceManager.BiometricService.FingerMatcherSoap)(this)).VerifyCOM(inValue);
            return retVal.VerifyCOMResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LocalServiceManager.BiometricService.IdentifyCOMResponse LocalServiceManager.BiometricService.FingerMatcherSoap.IdentifyCOM(LocalServiceManager.BiometricService.IdentifyCOMRequest request) {
            return base.Channel.IdentifyCOM(request);
        }
        
        public string IdentifyCOM(byte[] Template) {
            LocalServiceManager.BiometricService.IdentifyCOMRequest inValue = new LocalServiceManager.BiometricService.IdentifyCOMRequest();
            inValue.Template = Template;
            LocalServiceManager.BiometricService.IdentifyCOMResponse retVal = ((LocalServiceManager.BiometricService.FingerMatcherSoap)(this)).IdentifyCOM(inValue);
            return retVal.IdentifyCOMResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LocalServiceManager.BiometricService.VerifyOwnerResponse LocalServiceManager.BiometricService.FingerMatcherSoap.VerifyOwner(LocalServiceManager.BiometricService.VerifyOwnerRequest request) {
            return base.Channel.VerifyOwner(request);
        }
        
        public LocalServiceManager.BiometricService.MatchingResult VerifyOwner(byte[] Template, string Id) {
            LocalServiceManager.BiometricService.VerifyOwnerRequest inValue = new LocalServiceManager.BiometricService.VerifyOwnerRequest();
            inValue.Template = Template;
            inValue.Id = Id;
            LocalServiceManager.BiometricService.VerifyOwnerResponse retVal = ((LocalServiceManager.BiometricService.FingerMatcherSoap)(this)).VerifyOwner(inValue);
            return retVal.VerifyOwnerResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LocalServiceManager.BiometricService.VerifyResponse LocalServiceManager.BiometricService.FingerMatcherSoap.Verify(LocalServiceManager.BiometricService.VerifyRequest request) {
            return base.Channel.Verify(request);
        }
        
        public LocalServiceManager.BiometricService.MatchingResult Verify(byte[] Template, string[] Ids) {
            LocalServiceManager.BiometricService.VerifyRequest inValue = new LocalServiceManager.BiometricService.VerifyRequest();
            inValue.Template = Template;
            inValue.Ids = Ids;
            LocalServiceManager.BiometricService.VerifyResponse retVal = ((LocalServiceManager.BiometricService.FingerMatcherSoap)(this)).Verify(inValue);
            return retVal.VerifyResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LocalServiceManager.BiometricService.IdentifyResponse LocalServiceManager.BiometricService.FingerMatcherSoap.Identify(LocalServiceManager.BiometricService.IdentifyRequest request) {
            return base.Channel.Identify(request);
        }
        
        public LocalServiceManager.BiometricService.MatchingResult Identify(byte[] Template) {
            LocalServiceManager.BiometricService.IdentifyRequest inValue = new LocalServiceManager.BiometricService.IdentifyRequest();
            inValue.Template = Template;
            LocalServiceManager.BiometricService.IdentifyResponse retVal = ((LocalServiceManager.BiometricService.FingerMatcherSoap)(this)).Identify(inValue);
            return retVal.IdentifyResult;
        }
    }
}
