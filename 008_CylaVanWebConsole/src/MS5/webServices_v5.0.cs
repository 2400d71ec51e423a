namespace CylaVan.WebConsole.MS5 {
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    public enum variantCodeStatusKind {
        
        Active,
        
        Inactive,
        
        Other,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    public enum treatmentKind {
        
        Unknown,
        
        Butt,
        
        Natural,
        
        Penta,
        
        Creosote,
        
        CCA,
        
        Chemonite,
        
        Napthena,
        
        Cellon,
        
        Other,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    public enum unitActionKind {
        
        Unknown,
        
        Abandon,
        
        Construction,
        
        Existing,
        
        NoAction,
        
        Retire,
        
        Transfer,
        
        Salvage,
        
        All,
        
        Other,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    public enum unitPrefixKind {
        
        Maximum,
        
        Minimum,
        
        Average,
        
        Instantaneous,
        
        Cumulative,
        
        Quantity,
        
        Other,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    public enum unitTypeKind {
        
        Other,
        
        Anchor,
        
        OhPrimaryConductor,
        
        UgPrimaryConductor,
        
        OhSecondaryConductor,
        
        UgSecondaryConductor,
        
        Conductor,
        
        Guy,
        
        OhAssembly,
        
        OhPrimary,
        
        OhSecondary,
        
        OhTransformer,
        
        Overhead,
        
        Pole,
        
        SubUnit,
        
        UgAssembly,
        
        UgPrimary,
        
        UgSecondary,
        
        UgTransformer,
        
        Underground,
        
        Conduit,
        
        Duct,
        
        LaborOnly,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    public enum uomKind {
        
        [System.Xml.Serialization.XmlEnumAttribute("Acre ft")]
        Acreft,
        
        Amps,
        
        [System.Xml.Serialization.XmlEnumAttribute("Amps RMS")]
        AmpsRMS,
        
        [System.Xml.Serialization.XmlEnumAttribute("Amps squared RMS")]
        AmpssquaredRMS,
        
        atmospheres,
        
        Bar,
        
        ccf,
        
        [System.Xml.Serialization.XmlEnumAttribute("ccf per Hr")]
        ccfperHr,
        
        cm,
        
        Corrosion,
        
        Counter,
        
        [System.Xml.Serialization.XmlEnumAttribute("cubic feet")]
        cubicfeet,
        
        [System.Xml.Serialization.XmlEnumAttribute("cubic feet corrected")]
        cubicfeetcorrected,
        
        [System.Xml.Serialization.XmlEnumAttribute("cubic feet per Hr")]
        cubicfeetperHr,
        
        [System.Xml.Serialization.XmlEnumAttribute("cubic feet per Hr corrected")]
        cubicfeetperHrcorrected,
        
        [System.Xml.Serialization.XmlEnumAttribute("cubic feet per Hr uncorrected")]
        cubicfeetperHruncorrected,
        
        [System.Xml.Serialization.XmlEnumAttribute("cubic feet uncorrected")]
        cubicfeetuncorrected,
        
        [System.Xml.Serialization.XmlEnumAttribute("cubic meter")]
        cubicmeter,
        
        [System.Xml.Serialization.XmlEnumAttribute("cubic meter per Hr")]
        cubicmeterperHr,
        
        [System.Xml.Serialization.XmlEnumAttribute("cubic meters corrected")]
        cubicmeterscorrected,
        
        [System.Xml.Serialization.XmlEnumAttribute("cubic meters per Hr corrected")]
        cubicmetersperHrcorrected,
        
        [System.Xml.Serialization.XmlEnumAttribute("cubic meters per Hr uncorrected")]
        cubicmetersperHruncorrected,
        
        [System.Xml.Serialization.XmlEnumAttribute("cubic meters uncorrected")]
        cubicmetersuncorrected,
        
        [System.Xml.Serialization.XmlEnumAttribute("Current phase angle")]
        Currentphaseangle,
        
        Date,
        
        [System.Xml.Serialization.XmlEnumAttribute("Date time")]
        Datetime,
        
        [System.Xml.Serialization.XmlEnumAttribute("deg C")]
        degC,
        
        [System.Xml.Serialization.XmlEnumAttribute("deg F")]
        degF,
        
        [System.Xml.Serialization.XmlEnumAttribute("deg K")]
        degK,
        
        [System.Xml.Serialization.XmlEnumAttribute("Differential pascal")]
        Differentialpascal,
        
        [System.Xml.Serialization.XmlEnumAttribute("Differential pound per square inch")]
        Differentialpoundpersquareinch,
        
        dm,
        
        Dollar,
        
        [System.Xml.Serialization.XmlEnumAttribute("feet per second")]
        feetpersecond,
        
        Frequency,
        
        ft,
        
        [System.Xml.Serialization.XmlEnumAttribute("ft of water")]
        ftofwater,
        
        GQ,
        
        GQh,
        
        [System.Xml.Serialization.XmlEnumAttribute("Gram square cm")]
        Gramsquarecm,
        
        GVA,
        
        GVAh,
        
        GVAR,
        
        GVARh,
        
        GW,
        
        GWh,
        
        [System.Xml.Serialization.XmlEnumAttribute("IMP gl")]
        IMPgl,
        
        [System.Xml.Serialization.XmlEnumAttribute("IMP gl per Hr")]
        IMPglperHr,
        
        inches,
        
        [System.Xml.Serialization.XmlEnumAttribute("Inches H2O column")]
        InchesH2Ocolumn,
        
        [System.Xml.Serialization.XmlEnumAttribute("Inches HG column")]
        InchesHGcolumn,
        
        [System.Xml.Serialization.XmlEnumAttribute("inches of water")]
        inchesofwater,
        
        [System.Xml.Serialization.XmlEnumAttribute("Interval timer")]
        Intervaltimer,
        
        Ionization,
        
        Joules,
        
        [System.Xml.Serialization.XmlEnumAttribute("Joules per Hr")]
        JoulesperHr,
        
        kAmps,
        
        [System.Xml.Serialization.XmlEnumAttribute("kAmps RMS")]
        kAmpsRMS,
        
        [System.Xml.Serialization.XmlEnumAttribute("kAmps squared RMS")]
        kAmpssquaredRMS,
        
        kJoules,
        
        [System.Xml.Serialization.XmlEnumAttribute("kJoules per Hr")]
        kJoulesperHr,
        
        km,
        
        [System.Xml.Serialization.XmlEnumAttribute("km per hour")]
        kmperhour,
        
        [System.Xml.Serialization.XmlEnumAttribute("km per second")]
        kmpersecond,
        
        kQ,
        
        kQh,
        
        kV,
        
        [System.Xml.Serialization.XmlEnumAttribute("kV RMS")]
        kVRMS,
        
        kVA,
        
        kVAh,
        
        kVAR,
        
        kVARh,
        
        [System.Xml.Serialization.XmlEnumAttribute("kVsquared RMS")]
        kVsquaredRMS,
        
        kW,
        
        kWh,
        
        liters,
        
        m,
        
        [System.Xml.Serialization.XmlEnumAttribute("m per second")]
        mpersecond,
        
        mAmps,
        
        Mamps,
        
        [System.Xml.Serialization.XmlEnumAttribute("Mamps RMS")]
        MampsRMS,
        
        [System.Xml.Serialization.XmlEnumAttribute("mAmps RMS")]
        mAmpsRMS,
        
        [System.Xml.Serialization.XmlEnumAttribute("mAmps squared RMS")]
        mAmpssquaredRMS,
        
        [System.Xml.Serialization.XmlEnumAttribute("Mamps squared RMS")]
        MampssquaredRMS,
        
        [System.Xml.Serialization.XmlEnumAttribute("Meter HG column")]
        MeterHGcolumn,
        
        [System.Xml.Serialization.XmlEnumAttribute("micro m")]
        microm,
        
        microAmps,
        
        [System.Xml.Serialization.XmlEnumAttribute("microAmps RMS")]
        microAmpsRMS,
        
        [System.Xml.Serialization.XmlEnumAttribute("microAmps squared RMS")]
        microAmpssquaredRMS,
        
        microJoules,
        
        [System.Xml.Serialization.XmlEnumAttribute("microJoules per Hr")]
        microJoulesperHr,
        
        microQ,
        
        microQh,
        
        microV,
        
        [System.Xml.Serialization.XmlEnumAttribute("microV RMS")]
        microVRMS,
        
        microVA,
        
        microVAh,
        
        microVAR,
        
        microVARh,
        
        [System.Xml.Serialization.XmlEnumAttribute("microVsquared RMS")]
        microVsquaredRMS,
        
        microW,
        
        microWh,
        
        [System.Xml.Serialization.XmlEnumAttribute("Minutes on battery")]
        Minutesonbattery,
        
        MJoules,
        
        mJoules,
        
        [System.Xml.Serialization.XmlEnumAttribute("MJoules per Hr")]
        MJoulesperHr,
        
        [System.Xml.Serialization.XmlEnumAttribute("mJoules per Hr")]
        mJoulesperHr,
        
        mm,
        
        mph,
        
        mQ,
        
        MQ,
        
        mQh,
        
        MQh,
        
        mV,
        
        MV,
        
        [System.Xml.Serialization.XmlEnumAttribute("mV RMS")]
        mVRMS,
        
        [System.Xml.Serialization.XmlEnumAttribute("MV RMS")]
        MVRMS,
        
        MVA,
        
        mVA,
        
        mVAh,
        
        MVAh,
        
        mVAR,
        
        MVAR,
        
        mVARh,
        
        MVARh,
        
        [System.Xml.Serialization.XmlEnumAttribute("MVsquared RMS")]
        MVsquaredRMS,
        
        [System.Xml.Serialization.XmlEnumAttribute("mVsquared RMS")]
        mVsquaredRMS,
        
        MW,
        
        mW,
        
        MWh,
        
        mWh,
        
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of amps T.H.D. excess")]
        NbrofampsTHDexcess,
        
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of demand resets")]
        Nbrofdemandresets,
        
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of encoder tamper")]
        Nbrofencodertamper,
        
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of excursion high")]
        Nbrofexcursionhigh,
        
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of excursion low")]
        Nbrofexcursionlow,
        
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of inversion")]
        Nbrofinversion,
        
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of physical tamper")]
        Nbrofphysicaltamper,
        
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of power loss")]
        Nbrofpowerloss,
        
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of power outage")]
        Nbrofpoweroutage,
        
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of pulse")]
        Nbrofpulse,
        
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of removal")]
        Nbrofremoval,
        
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of reprogramming")]
        Nbrofreprogramming,
        
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of reverse rotation")]
        Nbrofreverserotation,
        
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of sag")]
        Nbrofsag,
        
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of swells")]
        Nbrofswells,
        
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of times programmed")]
        Nbroftimesprogrammed,
        
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of V T.H.D. excess")]
        NbrofVTHDexcess,
        
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of voltage unbalance")]
        Nbrofvoltageunbalance,
        
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of watchdog")]
        Nbrofwatchdog,
        
        [System.Xml.Serialization.XmlEnumAttribute("Normal voltage period")]
        Normalvoltageperiod,
        
        percent,
        
        [System.Xml.Serialization.XmlEnumAttribute("percent relative humidity")]
        percentrelativehumidity,
        
        [System.Xml.Serialization.XmlEnumAttribute("PH factor")]
        PHfactor,
        
        [System.Xml.Serialization.XmlEnumAttribute("pounds per square foot")]
        poundspersquarefoot,
        
        [System.Xml.Serialization.XmlEnumAttribute("Power factor")]
        Powerfactor,
        
        [System.Xml.Serialization.XmlEnumAttribute("PPM chlorine")]
        PPMchlorine,
        
        [System.Xml.Serialization.XmlEnumAttribute("PPM lead")]
        PPMlead,
        
        [System.Xml.Serialization.XmlEnumAttribute("PPM odorant")]
        PPModorant,
        
        [System.Xml.Serialization.XmlEnumAttribute("PPM SO2")]
        PPMSO2,
        
        Q,
        
        Qh,
        
        [System.Xml.Serialization.XmlEnumAttribute("Sense input")]
        Senseinput,
        
        [System.Xml.Serialization.XmlEnumAttribute("Static pascal")]
        Staticpascal,
        
        [System.Xml.Serialization.XmlEnumAttribute("Static pound per square inch")]
        Staticpoundpersquareinch,
        
        [System.Xml.Serialization.XmlEnumAttribute("T.H.D. Current")]
        THDCurrent,
        
        [System.Xml.Serialization.XmlEnumAttribute("T.H.D. Voltage")]
        THDVoltage,
        
        Therm,
        
        [System.Xml.Serialization.XmlEnumAttribute("Therm per Hr")]
        ThermperHr,
        
        Time,
        
        turbidity,
        
        [System.Xml.Serialization.XmlEnumAttribute("US gl")]
        USgl,
        
        [System.Xml.Serialization.XmlEnumAttribute("US gl per Hr")]
        USglperHr,
        
        V,
        
        [System.Xml.Serialization.XmlEnumAttribute("V RMS")]
        VRMS,
        
        VA,
        
        VAh,
        
        VAR,
        
        VARh,
        
        [System.Xml.Serialization.XmlEnumAttribute("Voltage phase angle")]
        Voltagephaseangle,
        
        [System.Xml.Serialization.XmlEnumAttribute("Vsquared RMS")]
        VsquaredRMS,
        
        W,
        
        Wh,
        
        Other,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    public enum variantTypeKind {
        
        Unknown,
        
        Pole,
        
        Wire,
        
        Neutral,
        
        Misc,
        
        Other,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    public enum verifiedElementActionKind {
        
        Unknown,
        
        VerifiedOpen,
        
        VerifiedBreak,
        
        VerifiedClosedNoPower,
        
        VerifiedClosedWithPower,
        
        TempOpen,
        
        TempBreak,
        
        TempClosed,
        
        NormalOrRestored,
        
        NoChange,
        
        Other,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    public enum voltageUnits {
        
        Unknown,
        
        V,
        
        kV,
        
        MV,
        
        GV,
        
        mV,
        
        microV,
        
        PerUnit,
        
        Percent,
        
        Other,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    public enum weightUnits {
        
        Unknown,
        
        Pound,
        
        Kilogram,
        
        Gram,
        
        Centigram,
        
        Milligram,
        
        Microgram,
        
        Tonne,
        
        Grain,
        
        Ounce,
        
        Stone,
        
        LongTon,
        
        ShortTon,
        
        Other,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    public enum windingCodeKind {
        
        Unknown,
        
        DYOne,
        
        YY,
        
        DY,
        
        GroundedYD,
        
        UngroundedYD,
        
        OpenYD,
        
        DD,
        
        YYGroundedImpedance,
        
        YY3PhCoreType,
        
        DDOne,
        
        DDOpen,
        
        YYDGrounded,
        
        YDOne,
        
        DYOpen,
        
        CenterTapSecondary,
        
        Other,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    public enum windingConnectionKind {
        
        Unknown,
        
        Delta,
        
        Wye,
        
        Zigzag ,
        
        [System.Xml.Serialization.XmlEnumAttribute("Center tap")]
        Centertap,
        
        Other,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    public enum workRequestStatusKind {
        
        Unknown,
        
        Received,
        
        Approved,
        
        Denied,
        
        Other,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    public enum workStatusCategoryKind {
        
        Active,
        
        Other,
        
        Inactive,
        
        All,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/V5.0/enumerations")]
    public enum zUnits {
        
        Unknown,
        
        Ohms,
        
        Percent,
        
        PerUnit,
        
        Total,
        
        Other,
    }
}
