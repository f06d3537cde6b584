/// <summary>
/// What a mail service call sends: the parent's address and the name of the mail's template.
/// </summary>
public class EmailProperties
{
    public string ParentAddress;
    public string TemplateName;
}
