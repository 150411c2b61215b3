namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
    /// <summary>
    /// Numbers are grouped by hundreds per controller maker, so a value's hundreds digit gives its
    /// family; new models should take a free number inside their maker's block.
    /// </summary>
    public enum ReeferControllerType
    {
        Unknown = 0,

        Unknown_ISOSupport = 10,

        ModemWithoutController = 20,

        CarrierML1 = 100,
        CarrierML2 = 101,
        CarrierML2_DC = 102,
        CarrierML2_DC_CA = 103,
        CarrierML2simML1 = 104,
        /// <summary>
        /// Values 105 to 109 carry different names in ReeferControllerTypeV1_0, so the same number
        /// can be named differently in the two versions.
        /// </summary>
        CarrierML2i_3std = 105,
        CarrierML2i_3_DC_ED = 106,
        CarrierML2i_3_DC_CA_ED = 107,
        CarrierML2i_3_Scroll_DC_ED = 108,
        CarrierML2i_3_Scroll_Limited=109,
        CarrierML3_Std=110,
        CarrierML3_CA = 111,
        CarrierML3_Naturaline = 112,

        /// <summary>
        /// This block starts at 198 rather than 200, so DaikinDecosIIIb stays 200 as in
        /// ReeferControllerTypeV1_0.
        /// </summary>
        DaikinDecosIII = 198,
        DaikinDecosIIIa = 199,
        DaikinDecosIIIb = 200,
        DaikinDecosIIIc = 201,
        DaikinDecosIIId = 202,
        /// <summary>
        /// From here on the numbers differ from ReeferControllerTypeV1_0, where 203 is
        /// DaikinDecosIIIe; map by name, not number, between the versions.
        /// </summary>
        DaikinDecosIIId1 = 203,
        DaikinDecosIIIe = 204,
        DaikinDecosIIIf = 205,
        DaikinDecosIIIg = 206,
        DaikinDecosV = 207,


        Mitsubishi = 300,


        StarCool_RCCU5 = 400,
        StarCool_SCC6 = 401,
        StarCool_Unknown = 449,

        LSMPCIINoController = 500,
        LSMPCIINoController_2 = 501,
        LSMPCIINoDatalogger = 502,
        LSMPCII = 503,
        LSMPCII_2 = 504,
        LSMPCII_0 = 505,

        YORKMPC2000_NoUSDA = 600,
        YORKMPC2000 = 601,
        YORKMPC2000_NoCode = 602,
        YORKMP3000_NoUSDA = 603,
        YORKMP3000 = 604,
        YORKMP3000_DeepFreeze = 605,
        YORKMP4000 = 606,
        YORKMP4000_DeepFreeze = 607,

        TermoKinguPa_NoUSDA3 = 700,
        TermoKinguPa_NoAlarms = 701,
        TermoKinguPa = 702,
        TermoKinguPa_plus = 703, 

        Gree                   = 800,


        Denso = 900,
        Fourpole = 990,
        FMM = 991

    }

 

    /// <summary>
    /// Older format version; Fourpole and FMM and the CarrierML3 values have no member here.
    /// </summary>
    public enum ReeferControllerTypeV1_0
    {
        Unknown = 0,

        Unknown_ISOSupport = 10,

        ModemWithoutController = 20,

        CarrierML1 = 100,
        CarrierML2 = 101,
        CarrierML2_DC = 102,
        CarrierML2_DC_CA = 103,
        CarrierML2simML1 = 104,
        CarrierML2_LP = 105,
        CarrierML2_DC_ED = 106,
        CarrierML2_DC_CA_ED = 107,
        CarrierML2Scroll_DC_ED = 108,
        CarrierML2Scroll_LP = 109,

        DaikinDecosIIIb = 200,
        DaikinDecosIIIc = 201,
        DaikinDecosIIId = 202,
        DaikinDecosIIIe = 203,


        Mitsubishi = 300,


        StarCool_RCCU5 = 400,
        StarCool_SCC6 = 401,
        StarCool_Unknown = 449,

        LSMPCIINoController = 500,
        LSMPCIINoController_2 = 501,
        LSMPCIINoDatalogger = 502,
        LSMPCII = 503,
        LSMPCII_2 = 504,
        LSMPCII_0 = 505,

        YORKMPC2000_NoUSDA = 600,
        YORKMPC2000 = 601,
        YORKMPC2000_NoCode = 602,
        YORKMP3000_NoUSDA = 603,
        YORKMP3000 = 604,
        YORKMP3000_DeepFreeze = 605,
        YORKMP4000 = 606,
        YORKMP4000_DeepFreeze = 607,

        TermoKinguPa_NoUSDA3 = 700,
        TermoKinguPa_NoAlarms = 701,
        TermoKinguPa = 702,
        TermoKinguPa_plus = 703,                   

        Gree                   = 800,


        Denso = 900

    }
}
