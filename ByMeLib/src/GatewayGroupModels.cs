namespace ByMeLib
{
    /// <summary>
    /// The groups LED notifications belong to: alarms, anomalies, and messages and missed calls.
    /// </summary>
    public enum GatewayGroupModels
    {
        Allarme,
        Anomalia,
        Messaggi_Chiamate_perse
    }
}
