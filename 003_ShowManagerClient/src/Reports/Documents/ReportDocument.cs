using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace ShowManager.Client.Reports
{
    /// <summary>
    /// The plainest report layout: a detail section named "detail" holding one text box per field
    /// printed, one under the other, and a picture box per image (a signature) below them. Each
    /// item is bound to the data row's property of the same name ("= Fields.Name"), so document
    /// profiles and the certificate places find it by that name. Text is 12 pt, a size the
    /// CertificateFontSize setting replaces.
    /// </summary>
    public abstract class ReportDocument : Report
    {
        protected ReportDocument(string[] textFields, params string[] pictureFields)
        {
            Name = GetType().Name;
            var detail = new DetailSection { Name = "detail" };
            var top = 2.0;
            foreach (var field in textFields)
            {
                detail.Items.Add(new TextBox
                {
                    Name = field.Replace(".", "") + "TextBox",
                    Value = "= Fields." + field,
                    Location = new PointU(Unit.Cm(2), Unit.Cm(top)),
                    Width = Unit.Cm(17),
                    Height = Unit.Cm(0.8),
                    Style = { Font = { Size = Unit.Point(12) } }
                });
                top += 1;
            }
            foreach (var field in pictureFields)
            {
                detail.Items.Add(new PictureBox
                {
                    Name = field + "PictureBox",
                    Value = "= Fields." + field,
                    Location = new PointU(Unit.Cm(2), Unit.Cm(top)),
                    Width = Unit.Cm(6),
                    Height = Unit.Cm(2)
                });
                top += 2.5;
            }
            Items.Add(detail);
        }
    }
}
