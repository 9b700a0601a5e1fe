namespace Fennorix.BackEnd.BusinessActions.Engine
{
    public partial class MailIcons
    {
        public partial class MailIcon
        {
            public MailIcon(string iconValue)
            {
                // Keeps the icon value exactly as given, with no check.
                Value = iconValue;
            }
        }
    }
}
