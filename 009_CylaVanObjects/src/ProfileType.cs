/// <summary>
/// Profile kinds with fixed codes: email 1, serialport 2, sms 3.
/// </summary>
public enum ProfileType
{
    sms=3,
    email=1,
    serialport=2,
}
