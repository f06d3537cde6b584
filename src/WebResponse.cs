//Add more members if more information is required from the server.

public class WebResponse
{
	public int ErrorId;
	public string ErrorMessage;
}
