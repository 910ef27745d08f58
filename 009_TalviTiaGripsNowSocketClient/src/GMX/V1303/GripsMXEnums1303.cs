using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace TalviTia.GripsNow.SocketClient.GMX.V1303
{
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType = true, Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public enum CardRangeCardType
    {
        O,
        B,
        C,
        G,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType = true, Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public enum CardRangeValidation
    {
        L,
        N,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03", IncludeInSchema = false)]
    public enum ItemChoiceType
    {
        GBIdentifierLookupValue,
        IdentifierLookupValue,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03", IncludeInSchema = false)]
    public enum ItemChoiceType1
    {
        BlockedCountriesReq,
        CalculateRefundReq,
        ChangeTFSFormReq,
        ConfirmTFSFormReq,
        CreateTFSFormReq,
        DeskConfigurationReq,
        GetCertificateReq,
        GetChildshopsReq,
        GetCondensedTredReq,
        GetStatusReq,
        GlobalConfigurationReq,
        ReissueReq,
        SearchReq,
        TravellerReq,
        VoidTFSFormReq,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public enum OperationType
    {
        AmendCheque,
        AmendRenderedCheque,
        GetBlockedCountries,
        GetDeskConfiguration,
        GetGlobalConfiguration,
        GetShops,
        CalculateRefund,
        GetTraveller,
        GetCondensedTred,
        IssueCheque,
        IssueRenderedCheque,
        Search,
        VoidCheque,
        TrainingMode,
        TrainingModeRendered,
        ConsolidateCheque,
        ConsolidateRenderedCheque,
        ReissueCheque,
        ReissueRenderedCheque,
        ConfirmCheque,
        GetStatus,
        Error,
        GetCertificate,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType = true, Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public enum PurchasePaymentMethodListTypePaymentMethod
    {
        Credit,
        Cash,
        Cheque,
        Other,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType = true, Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public enum RefundMethodTypeRefundMethodName
    {
        [XmlEnum("Credit Card")]
        CreditCard,
        [XmlEnum("Home Payment")]
        HomePayment,
        [XmlEnum("Alternative Address")]
        AlternativeAddress,
        Cash,
        Bank,
        [XmlEnum("Cash In Store")]
        CashInStore,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType = true, Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public enum RefundServiceTypeServiceType
    {
        VATOff,
        Standard,
        iTRS,
        KoreaLuxury,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType = true, Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public enum RenderedChequeTypeMimetype
    {
        [XmlEnum("application/pdf")]
        applicationpdf,
        [XmlEnum("text/plain")]
        textplain,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType = true, Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public enum SpecialTaxTypeName
    {
        IndividualConsumptionTax,
        EducationalTax,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public enum TransactionResponseGroupType
    {
        Full,
        Overview,
        Tourist,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public enum TransactionTypeType
    {
        pTFS,
        xTFS,
        eTFS,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType = true, Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public enum TravellerFeeParametersTypeBase
    {
        gross,
        net,
        VAT,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType = true, Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public enum TravellerFeeParametersTypeRoundingType
    {
        math,
        up,
        down,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType = true, Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public enum TravellerFeeParametersTypeType
    {
        fix,
        percentage,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType = true, Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public enum VATOffParameterTypeNotSupportedCardBehaviour
    {
        [XmlEnum("stop transaction")]
        stoptransaction,
        [XmlEnum("alert to merchant")]
        alerttomerchant,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType = true, Namespace = "https://dev.cyronia.com/gripsmx/xsd/v13_03")]
    public enum VATOffParameterTypeUseCardHolderName
    {
        never,
        always,
        [XmlEnum("pop-up")]
        popup,
    }
}
