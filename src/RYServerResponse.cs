/// <summary>
/// Holds a status from Almevia.eResponseStatus and an untyped payload object; its Dispose method
/// releases nothing.
/// </summary>
public class RYServerResponse : System.IDisposable
{
    public Almevia.eResponseStatus m_status;
    public object m_data;

    public RYServerResponse(Almevia.eResponseStatus inStatus, object inData)
    {
        m_status = inStatus;
        m_data = inData;
    }

    public void Dispose()
    {
    }
}
