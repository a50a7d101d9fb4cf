/*
 * Pairs a message text with a message box icon. As a struct it is copied on assignment, so setting
 * Message or Icon on a copy leaves the original unchanged.
 */
using System.Windows.Forms;

// Structure to store error arguments for sending with exceptions
public struct ProcessingErrorArguments
{
	private string strMessage;
	private MessageBoxIcon messageBoxIcon;

	public ProcessingErrorArguments(string strMessage, MessageBoxIcon messageBoxIcon)
	{
		this.strMessage = strMessage;
		this.messageBoxIcon = messageBoxIcon;
	}

	public string Message
	{
		get { return strMessage; }
		set { strMessage = value; }
	}

	public MessageBoxIcon Icon
	{
		get { return messageBoxIcon; }
		set { messageBoxIcon = value; }
	}
}
