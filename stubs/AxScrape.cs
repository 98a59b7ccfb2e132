// Stand-in for the host's results grid: each item added to Datas is a row, each public property a column.
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

public class AxScrape : UserControl
{
    private readonly DataGridView grid = new DataGridView { Name = "Grid", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };

    public BindingList<object> Datas { get; } = new BindingList<object>();

    public AxScrape()
    {
        Controls.Add(grid);
        Datas.ListChanged += Datas_ListChanged;
    }

    private void Datas_ListChanged(object sender, ListChangedEventArgs e)
    {
        if (e.ListChangedType != ListChangedType.ItemAdded) { return; }
        var item = Datas[e.NewIndex];
        var properties = item.GetType().GetProperties();
        if (grid.Columns.Count == 0)
        {
            foreach (var property in properties) { grid.Columns.Add(property.Name, property.Name); }
        }
        grid.Rows.Add(properties.Select(p => p.GetValue(item)).ToArray());
    }
}
