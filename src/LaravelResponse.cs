using System;

/// <summary>
/// The game server's answer, read by JsonUtility: the field names are the JSON's keys.
/// codigoError "000" is success.
/// </summary>
[Serializable]
public class LaravelResponse
{
    public string codigoError;
    public Resultado resultado;

    [Serializable]
    public class Resultado
    {
        public int id;
        public string email;
        public int monedas;
    }
}
