namespace LocalServiceManager.BiometricService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "Arko.BiometricService", ConfigurationName = "BiometricService.FingerMatcherSoap")]
    public interface FingerMatcherSoap {
        [System.ServiceModel.OperationContractAttribute(Action = "Arko.BiometricService/Test", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        string Test();

        [System.ServiceModel.OperationContractAttribute(Action = "Arko.BiometricService/Ping", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        bool Ping();

        [System.ServiceModel.OperationContractAttribute(Action = "Arko.BiometricService/VerifyCOM", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        VerifyCOMResponse VerifyCOM(VerifyCOMRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "Arko.BiometricService/IdentifyCOM", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        IdentifyCOMResponse IdentifyCOM(IdentifyCOMRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "Arko.BiometricService/VerifyOwner", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        VerifyOwnerResponse VerifyOwner(VerifyOwnerRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "Arko.BiometricService/Verify", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        VerifyResponse Verify(VerifyRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "Arko.BiometricService/Identify", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        IdentifyResponse Identify(IdentifyRequest request);
    }
}
