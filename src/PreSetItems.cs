/*
 * Holds the preset list shared by the whole program and the shape of one entry: a name with a
 * window width, height and top-left position.
 */
using System;
using System.Collections.ObjectModel;

namespace MadoPitan
{
    [Serializable]
    public class PreSetItems
    {
        public static ObservableCollection<PreSetItem> PreSetList { get; set; } = new ObservableCollection<PreSetItem>();
    }
    [Serializable]
    public class PreSetItem
    {
        public string NAME { get; set; }
        public int TOP { get; set; }
        public int LEFT { get; set; }
        public int WIDTH { get; set; }
        public int HEIGHT { get; set; }
    }
}
