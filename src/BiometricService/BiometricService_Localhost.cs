namespace LocalServiceManager.BiometricService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "Arko.BiometricService")]
    public partial class VerifyCOMRequest {
        private string licenseField;

        private string recordField;

        private string recordCardField;

        private string impostoreRecordField;

        private ArkoBiometricMinutiaeType minutiaeTypeField;

        private ArkoBiometricDataFormat verificationFormatField;

        private ArkoBiometricSecurityLevel securityLevelField;

        private int tryRotationField;

        private int tryScrapedField;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string License {
            get {
                return this.licenseField;
            }
            set {
                this.licenseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string record
        {
            get {
                return this.recordField;
            }
            set {
                this.recordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recordCard {
            get {
                return this.recordCardField;
            }
            set {
                this.recordCardField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string impostoreRecord {
            get {
                return this.impostoreRecordField;
            }
            set {
                this.impostoreRecordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ArkoBiometricMinutiaeType minutiaeType {
            get {
                return this.minutiaeTypeField;
            }
            set {
                this.minutiaeTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ArkoBiometricDataFormat verificationFormat {
            get {
                return this.verificationFormatField;
            }
            set {
                this.verificationFormatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ArkoBiometricSecurityLevel securityLevel {
            get {
                return this.securityLevelField;
            }
            set {
                this.securityLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tryRotation {
            get {
                return this.tryRotationField;
            }
            set {
                this.tryRotationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tryScraped {
            get {
                return this.tryScrapedField;
            }
            set {
                this.tryScrapedField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "Arko.BiometricService")]
    public partial class IdentifyCOMRequest {
        
        private string licenseField;
        
        private string recordField;
        
        private string recordCardField;
        
        private string candidateRecordsField;
        
        private ArkoBiometricMinutiaeType minutiaeTypeField;
        
        private ArkoBiometricDataFormat verificationFormatField;
        
        private ArkoBiometricSecurityLevel securityLevelField;
        
        private int tryRotationField;
        
        private int tryScrapedField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string License {
            get {
                return this.licenseField;
            }
            set {
                this.licenseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string record {
            get {
                return this.recordField;
            }
            set {
                this.recordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recordCard {
            get {
                return this.recordCardField;
            }
            set {
                this.recordCardField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string candidateRecords {
            get {
                return this.candidateRecordsField;
            }
            set {
                this.candidateRecordsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ArkoBiometricMinutiaeType minutiaeType {
            get {
                return this.minutiaeTypeField;
            }
            set {
                this.minutiaeTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ArkoBiometricDataFormat verificationFormat {
            get {
                return this.verificationFormatField;
            }
            set {
                this.verificationFormatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ArkoBiometricSecurityLevel securityLevel {
            get {
                return this.securityLevelField;
            }
            set {
                this.securityLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tryRotation {
            get {
                return this.tryRotationField;
            }
            set {
                this.tryRotationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tryScraped {
            get {
                return this.tryScrapedField;
            }
            set {
                this.tryScrapedField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "Arko.BiometricService")]
    public partial class VerifyOwnerRequest {
        
        private string licenseField;
        
        private string recordField;
        
        private string impostoreRecordField;
        
        private ArkoBiometricMinutiaeType minutiaeTypeField;
        
        private ArkoBiometricDataFormat verificationFormatField;
        
        private ArkoBiometricCardInterface cardInterfaceField;
        
        private string keySAMField;
        
        private int fingerPositionField;
        
        private ArkoBiometricAntiSpoofingLevel antiSpoofingLevelField;
        
        private ArkoBiometricSecurityLevel securityLevelField;
        
        private int tryRotationField;
        
        private int tryScrapedField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string License {
            get {
                return this.licenseField;
            }
            set {
                this.licenseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string record {
            get {
                return this.recordField;
            }
            set {
                this.recordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string impostoreRecord {
            get {
                return this.impostoreRecordField;
            }
            set {
                this.impostoreRecordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ArkoBiometricMinutiaeType minutiaeType {
            get {
                return this.minutiaeTypeField;
            }
            set {
                this.minutiaeTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ArkoBiometricDataFormat verificationFormat {
            get {
                return this.verificationFormatField;
            }
            set {
                this.verificationFormatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ArkoBiometricCardInterface cardInterface {
            get {
                return this.cardInterfaceField;
            }
            set {
                this.cardInterfaceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string keySAM {
            get {
                return this.keySAMField;
            }
            set {
                this.keySAMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int fingerPosition {
            get {
                return this.fingerPositionField;
            }
            set {
                this.fingerPositionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ArkoBiometricAntiSpoofingLevel antiSpoofingLevel {
            get {
                return this.antiSpoofingLevelField;
            }
            set {
                this.antiSpoofingLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ArkoBiometricSecurityLevel securityLevel {
            get {
                return this.securityLevelField;
            }
            set {
                this.securityLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tryRotation {
            get {
                return this.tryRotationField;
            }
            set {
                this.tryRotationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tryScraped {
            get {
                return this.tryScrapedField;
            }
            set {
                this.tryScrapedField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "Arko.BiometricService")]
    public partial class VerifyRequest {
        
        private string licenseField;
        
        private string recordField;
        
        private string impostoreRecordField;
        
        private ArkoBiometricMinutiaeType minutiaeTypeField;
        
        private ArkoBiometricDataFormat verificationFormatField;
        
        private ArkoBiometricSecurityLevel securityLevelField;
        
        private int tryRotationField;
        
        private int tryScrapedField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string License {
            get {
                return this.licenseField;
            }
            set {
                this.licenseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string record {
            get {
                return this.recordField;
            }
            set {
                this.recordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string impostoreRecord {
            get {
                return this.impostoreRecordField;
            }
            set {
                this.impostoreRecordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ArkoBiometricMinutiaeType minutiaeType {
            get {
                return this.minutiaeTypeField;
            }
            set {
                this.minutiaeTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ArkoBiometricDataFormat verificationFormat {
            get {
                return this.verificationFormatField;
            }
            set {
                this.verificationFormatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ArkoBiometricSecurityLevel securityLevel {
            get {
                return this.securityLevelField;
            }
            set {
                this.securityLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tryRotation {
            get {
                return this.tryRotationField;
            }
            set {
                this.tryRotationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tryScraped {
            get {
                return this.tryScrapedField;
            }
            set {
                this.tryScrapedField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "Arko.BiometricService")]
    public partial class IdentifyRequest {
        
        private string licenseField;
        
        private string recordField;
        
        private string candidateRecordsField;
        
        private ArkoBiometricMinutiaeType minutiaeTypeField;
        
        private ArkoBiometricDataFormat verificationFormatField;
        
        private ArkoBiometricSecurityLevel securityLevelField;
        
        private int tryRotationField;
        
        private int tryScrapedField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string License {
            get {
                return this.licenseField;
            }
            set {
                this.licenseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string record {
            get {
                return this.recordField;
            }
            set {
                this.recordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string candidateRecords {
            get {
                return this.candidateRecordsField;
            }
            set {
                this.candidateRecordsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ArkoBiometricMinutiaeType minutiaeType {
            get {
                return this.minutiaeTypeField;
            }
            set {
                this.minutiaeTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ArkoBiometricDataFormat verificationFormat {
            get {
                return this.verificationFormatField;
            }
            set {
                this.verificationFormatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ArkoBiometricSecurityLevel securityLevel {
            get {
                return this.securityLevelField;
            }
            set {
                this.securityLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tryRotation {
            get {
                return this.tryRotationField;
            }
            set {
                this.tryRotationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tryScraped {
            get {
                return this.tryScrapedField;
            }
            set {
                this.tryScrapedField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "Arko.BiometricService")]
    public enum ArkoBiometricDataFormat {
        
        IS19794_2_2005,
        
        IS19794_2_2011,
        
        IS19794_2_2012,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "Arko.BiometricService")]
    public enum ArkoBiometricMinutiaeType {
        
        UNKNOWN,
        
        STANDARD,
        
        EXTENDED,
        
        CUSTOM,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "Arko.BiometricService")]
    public enum ArkoBiometricSecurityLevel {
        
        VERY_LOW,
        
        LOW,
        
        NORMAL,
        
        HIGH,
        
        VERY_HIGH,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "Arko.BiometricService")]
    public enum ArkoBiometricCardInterface {
        
        CNS,
        
        EUROPEAN_ID,
        
        CARDLESS,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "Arko.BiometricService")]
    public enum ArkoBiometricAntiSpoofingLevel {
        
        OFF,
        
        LOW,
        
        NORMAL,
        
        HIGH,
    }
}
