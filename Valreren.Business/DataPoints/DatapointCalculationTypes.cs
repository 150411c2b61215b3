namespace Valreren.Business.DataPoints
{
    /// <summary>
    /// What a DatapointCalculator derives its result data point from.
    /// </summary>
    public enum DatapointCalculationTypes
    {
        DifferenceBetween2datapoints,
        DatapointIsFreshPCT,
        DatapointIsFreshRDC,
        ObsoleteDecision
    }
}
