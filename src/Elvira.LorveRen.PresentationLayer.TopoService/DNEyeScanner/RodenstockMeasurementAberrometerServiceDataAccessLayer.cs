namespace Elvira.LorveRen.PresentationLayer.TopoService.DNEyeScanner {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SortOrder", Namespace="http://schemas.datacontract.org/2004/07/Rodenstock.Measurement.Ab" +
        "errometerService.DataAccessLayer.Criteria")]
    public enum SortOrder : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        asc,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        desc,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Comparator", Namespace="http://schemas.datacontract.org/2004/07/Rodenstock.Measurement.Ab" +
        "errometerService.DataAccessLayer.Criteria")]
    public enum Comparator : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eq,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ne,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        gt,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ge,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        lt,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        le,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MeasurementType", Namespace="http://schemas.datacontract.org/2004/07/Rodenstock.Measurement.Ab" +
        "errometerService.BusinessLogic")]
    public enum MeasurementType : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Spectacle,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DNEye1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DNEye2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DNEye2WithPachymetry,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DNEye2WithPachymetryAndTonometry,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Topography,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Complete,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ContactLens,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ContactLensWithPachymetry,
    }
}
