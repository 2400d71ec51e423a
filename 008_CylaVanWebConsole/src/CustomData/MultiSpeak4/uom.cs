namespace CylaVan.WebConsole.CustomData.MultiSpeak4 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.multispeak.org/Version_4.1_Release")]
    public enum uom {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Acre ft")]
        Acreft,
        
        /// <remarks/>
        Amps,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Amps RMS")]
        AmpsRMS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Amps squared RMS")]
        AmpssquaredRMS,
        
        /// <remarks/>
        atmospheres,
        
        /// <remarks/>
        Bar,
        
        /// <remarks/>
        ccf,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ccf per Hr")]
        ccfperHr,
        
        /// <remarks/>
        cm,
        
        /// <remarks/>
        Corrosion,
        
        /// <remarks/>
        Counter,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("cubic feet")]
        cubicfeet,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("cubic feet corrected")]
        cubicfeetcorrected,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("cubic feet per Hr")]
        cubicfeetperHr,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("cubic feet per Hr corrected")]
        cubicfeetperHrcorrected,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("cubic feet per Hr uncorrected")]
        cubicfeetperHruncorrected,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("cubic feet uncorrected")]
        cubicfeetuncorrected,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("cubic meter")]
        cubicmeter,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("cubic meter per Hr")]
        cubicmeterperHr,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("cubic meters corrected")]
        cubicmeterscorrected,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("cubic meters per Hr corrected")]
        cubicmetersperHrcorrected,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("cubic meters per Hr uncorrected")]
        cubicmetersperHruncorrected,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("cubic meters uncorrected")]
        cubicmetersuncorrected,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Current phase angle")]
        Currentphaseangle,
        
        /// <remarks/>
        Date,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Date time")]
        Datetime,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("deg C")]
        degC,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("deg F")]
        degF,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("deg K")]
        degK,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Differential pascal")]
        Differentialpascal,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Differential pound per square inch")]
        Differentialpoundpersquareinch,
        
        /// <remarks/>
        dm,
        
        /// <remarks/>
        Dollar,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("feet per second")]
        feetpersecond,
        
        /// <remarks/>
        Frequency,
        
        /// <remarks/>
        ft,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ft of water")]
        ftofwater,
        
        /// <remarks/>
        GQ,
        
        /// <remarks/>
        GQh,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Gram square cm")]
        Gramsquarecm,
        
        /// <remarks/>
        GVA,
        
        /// <remarks/>
        GVAh,
        
        /// <remarks/>
        GVAR,
        
        /// <remarks/>
        GVARh,
        
        /// <remarks/>
        GW,
        
        /// <remarks/>
        GWh,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("IMP gl")]
        IMPgl,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("IMP gl per Hr")]
        IMPglperHr,
        
        /// <remarks/>
        inches,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Inches H2O column")]
        InchesH2Ocolumn,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Inches HG column")]
        InchesHGcolumn,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("inches of water")]
        inchesofwater,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Interval timer")]
        Intervaltimer,
        
        /// <remarks/>
        Ionization,
        
        /// <remarks/>
        Joules,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Joules per Hr")]
        JoulesperHr,
        
        /// <remarks/>
        kAmps,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("kAmps RMS")]
        kAmpsRMS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("kAmps squared RMS")]
        kAmpssquaredRMS,
        
        /// <remarks/>
        kJoules,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("kJoules per Hr")]
        kJoulesperHr,
        
        /// <remarks/>
        km,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("km per hour")]
        kmperhour,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("km per second")]
        kmpersecond,
        
        /// <remarks/>
        kQ,
        
        /// <remarks/>
        kQh,
        
        /// <remarks/>
        kV,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("kV RMS")]
        kVRMS,
        
        /// <remarks/>
        kVA,
        
        /// <remarks/>
        kVAh,
        
        /// <remarks/>
        kVAR,
        
        /// <remarks/>
        kVARh,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("kVsquared RMS")]
        kVsquaredRMS,
        
        /// <remarks/>
        kW,
        
        /// <remarks/>
        kWh,
        
        /// <remarks/>
        liters,
        
        /// <remarks/>
        m,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("m per second")]
        mpersecond,
        
        /// <remarks/>
        mAmps,
        
        /// <remarks/>
        Mamps,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("mAmps RMS")]
        mAmpsRMS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Mamps RMS")]
        MampsRMS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Mamps squared RMS")]
        MampssquaredRMS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("mAmps squared RMS")]
        mAmpssquaredRMS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Meter HG column")]
        MeterHGcolumn,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("micro m")]
        microm,
        
        /// <remarks/>
        microAmps,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("microAmps RMS")]
        microAmpsRMS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("microAmps squared RMS")]
        microAmpssquaredRMS,
        
        /// <remarks/>
        microJoules,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("microJoules per Hr")]
        microJoulesperHr,
        
        /// <remarks/>
        microQ,
        
        /// <remarks/>
        microQh,
        
        /// <remarks/>
        microV,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("microV RMS")]
        microVRMS,
        
        /// <remarks/>
        microVA,
        
        /// <remarks/>
        microVAh,
        
        /// <remarks/>
        microVAR,
        
        /// <remarks/>
        microVARh,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("microVsquared RMS")]
        microVsquaredRMS,
        
        /// <remarks/>
        microW,
        
        /// <remarks/>
        microWh,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Minutes on battery")]
        Minutesonbattery,
        
        /// <remarks/>
        mJoules,
        
        /// <remarks/>
        MJoules,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("MJoules per Hr")]
        MJoulesperHr,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("mJoules per Hr")]
        mJoulesperHr,
        
        /// <remarks/>
        mm,
        
        /// <remarks/>
        mph,
        
        /// <remarks/>
        MQ,
        
        /// <remarks/>
        mQ,
        
        /// <remarks/>
        MQh,
        
        /// <remarks/>
        mQh,
        
        /// <remarks/>
        MV,
        
        /// <remarks/>
        mV,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("MV RMS")]
        MVRMS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("mV RMS")]
        mVRMS,
        
        /// <remarks/>
        mVA,
        
        /// <remarks/>
        MVA,
        
        /// <remarks/>
        MVAh,
        
        /// <remarks/>
        mVAh,
        
        /// <remarks/>
        MVAR,
        
        /// <remarks/>
        mVAR,
        
        /// <remarks/>
        mVARh,
        
        /// <remarks/>
        MVARh,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("mVsquared RMS")]
        mVsquaredRMS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("MVsquared RMS")]
        MVsquaredRMS,
        
        /// <remarks/>
        MW,
        
        /// <remarks/>
        mW,
        
        /// <remarks/>
        mWh,
        
        /// <remarks/>
        MWh,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of amps T.H.D. excess")]
        NbrofampsTHDexcess,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of demand resets")]
        Nbrofdemandresets,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of encoder tamper")]
        Nbrofencodertamper,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of excursion high")]
        Nbrofexcursionhigh,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of excursion low")]
        Nbrofexcursionlow,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of inversion")]
        Nbrofinversion,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of physical tamper")]
        Nbrofphysicaltamper,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of power loss")]
        Nbrofpowerloss,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of power outage")]
        Nbrofpoweroutage,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of pulse")]
        Nbrofpulse,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of removal")]
        Nbrofremoval,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of reprogramming")]
        Nbrofreprogramming,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of reverse rotation")]
        Nbrofreverserotation,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of sag")]
        Nbrofsag,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of swells")]
        Nbrofswells,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of times programmed")]
        Nbroftimesprogrammed,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of V T.H.D. excess")]
        NbrofVTHDexcess,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of voltage unbalance")]
        Nbrofvoltageunbalance,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Nbr of watchdog")]
        Nbrofwatchdog,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Normal voltage period")]
        Normalvoltageperiod,
        
        /// <remarks/>
        percent,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("percent relative humidity")]
        percentrelativehumidity,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PH factor")]
        PHfactor,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("pounds per square foot")]
        poundspersquarefoot,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Power factor")]
        Powerfactor,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PPM chlorine")]
        PPMchlorine,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PPM lead")]
        PPMlead,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PPM odorant")]
        PPModorant,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PPM SO2")]
        PPMSO2,
        
        /// <remarks/>
        Q,
        
        /// <remarks/>
        Qh,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Sense input")]
        Senseinput,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Static pascal")]
        Staticpascal,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Static pound per square inch")]
        Staticpoundpersquareinch,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("T.H.D. Current")]
        THDCurrent,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("T.H.D. Voltage")]
        THDVoltage,
        
        /// <remarks/>
        Therm,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Therm per Hr")]
        ThermperHr,
        
        /// <remarks/>
        Time,
        
        /// <remarks/>
        turbidity,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("US gl")]
        USgl,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("US gl per Hr")]
        USglperHr,
        
        /// <remarks/>
        V,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("V RMS")]
        VRMS,
        
        /// <remarks/>
        VA,
        
        /// <remarks/>
        VAh,
        
        /// <remarks/>
        VAR,
        
        /// <remarks/>
        VARh,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Voltage phase angle")]
        Voltagephaseangle,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Vsquared RMS")]
        VsquaredRMS,
        
        /// <remarks/>
        W,
        
        /// <remarks/>
        Wh,
    }
}
