/*
 * Contracts for toolbox entities that raise property-change notifications and can be translated,
 * rotated and scaled; for toolbox options carrying an enabled flag; and for a per-figure record
 * that pairs a Figure with its name, id, layer, color, mode, selection state and draw and fill
 * colors. Maxima and StandardFigureInformationExtentions read only the Figure member of that
 * record.
 */
using System;
using System.ComponentModel;
using DXFConversion.Entities;

namespace DXFConversion.UserControls.Classes
{
    public interface IF_ToolBoxEntity : INotifyPropertyChanged
    {
        event PropertyChangedEventHandler PropertyChanged;
        int ID { get; set; }
        void EnableEvents();
        void DisableEvents();
        void ProcessAll();
        void Translate(Double dx, Double dy);
        void Rotate(Double cx, Double cy, Double angle);
        void Scale(Double x, Double y, Double factor);
    }

    public interface IF_ToolBoxOption
    {
        bool Enabled { get; set; }
    }
}

namespace DXFConversion.UserControls
{
    public interface IStandardFigureInformation
    {
        String Name { get; set; }

        Int32 Id { get; set; }

        DXFConversion.Entities.Figure Figure
        { get; set; }

        Boolean Enabled { get; set; }

        Boolean Selected { get; set; }

        String Layer { get; set; }
        Int32 Color { get; set; }
        Int32 Mode { get; set; }
        StandardFigureInformation_DrawColor DrawColor { get; set; }
        StandardFigureInformation_FillColor FillColor { get; set; }
    }
}
