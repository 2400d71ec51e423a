/*
 * Lists the currency codes a message header can name in its DefaultCurrencyCode attribute.
 * XmlSerializer writes each member's name as the attribute text and reads it back the same way, so
 * renaming a member changes what appears on the wire. Each member's numeric value comes from its
 * position in the list, so reordering or inserting members shifts the values of those that follow.
 */
using System;
using System.Xml.Serialization;

namespace CylaVan.WebConsole.CustomData
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.multispeak.org/Version_4.1_Release")]
    public enum DefaultCurrencyCode
    {
        /// <summary>
        /// USD is first and so has value 0, the value a fresh header's DefaultCurrencyCode holds.
        /// XmlSerializer only writes that value when DefaultCurrencyCodeSpecified is true, so an
        /// unset header sends no currency.
        /// </summary>
        USD,

        EUR,

        AED,

        AFN,

        ALL,

        AMD,

        ANG,

        AOA,

        ARS,

        AUD,

        AWG,

        AZN,

        BAM,

        BBD,

        BDT,

        BGN,

        BHD,

        BIF,

        BMD,

        BND,

        BOB,

        BOV,

        BRL,

        BSD,

        BTN,

        BWP,

        BYR,

        BZD,

        CAD,

        CDF,

        CHE,

        CHF,

        CHW,

        CLF,

        CLP,

        CNY,

        COP,

        COU,

        CRC,

        CUP,

        CVE,

        CZK,

        DJF,

        DKK,

        DOP,

        DZD,

        EEK,

        EGP,

        ERN,

        ETB,

        FJD,

        FKP,

        GBP,

        GEL,

        GHS,

        GIP,

        GMD,

        GNF,

        GTQ,

        GYD,

        HKD,

        HNL,

        HRK,

        HTG,

        HUF,

        IDR,

        ILS,

        INR,

        IQD,

        IRR,

        ISK,

        JMD,

        JOD,

        JPY,

        KES,

        KGS,

        KHR,

        KMF,

        KPW,

        KRW,

        KWD,

        KYD,

        KZT,

        LAK,

        LBP,

        LKR,

        LRD,

        LSL,

        LTL,

        LVL,

        LYD,

        MAD,

        MDL,

        MGA,

        MKD,

        MMK,

        MNT,

        MOP,

        MRO,

        MUR,

        MVR,

        MWK,

        MXN,

        MXV,

        MYR,

        MZN,

        NAD,

        NGN,

        NIO,

        NOK,

        NPR,

        NZD,

        OMR,

        PAB,

        PEN,

        PGK,

        PHP,

        PKR,

        PLN,

        PYG,

        QAR,

        RON,

        RSD,

        RUB,

        RWF,

        SAR,

        SBD,

        SCR,

        SDG,

        SEK,

        SGD,

        SHP,

        SKK,

        SLL,

        SOS,

        SRD,

        STD,

        SYP,

        SZL,

        THB,

        TJS,

        TMM,

        TND,

        TOP,

        TRY,

        TTD,

        TWD,

        TZS,

        UAH,

        UGX,

        USN,

        USS,

        UYU,

        UZS,

        VEF,

        VND,

        VUV,

        WST,

        XAF,

        XAG,

        XAU,

        XBA,

        XBB,

        XBC,

        XBD,

        XCD,

        XDR,

        XFU,

        XOF,

        XPD,

        XPF,

        XPT,

        XTS,

        XXX,

        YER,

        ZAR,

        ZMK,

        ZWD,

        /// <summary>
        /// The members from here on come after ZWD and are not in alphabetical order. Adding new
        /// codes at the end keeps the values of the existing members unchanged.
        /// </summary>
        ADF,

        ADP,

        ATS,

        BEF,

        CYP,

        DEM,

        ESP,

        FIM,

        FRF,

        GRD,

        IEP,

        ITL,

        LUF,

        MCF,

        MTL,

        NLG,

        PTE,

        SIT,

        SML,

        VAL,

        XEU,

        /// <summary>
        /// Other is the catch-all for text that matches none of the named codes. Reading an
        /// unlisted code makes XmlSerializer throw instead of falling back to this member.
        /// </summary>
        Other,
    }
}
