/*
 * Describes one selectable test entry with an id, a name, checked and enabled flags, an arbitrary
 * Tag and a shop-purchase flag; the constructors differ only in which flags they take.
 */
namespace IxlaNex
{
    public class ItemPrueba 
    {
        bool _Enabled;
        public int Id { get; set; }
        public string Nombre { get; set; }
        public bool Checked { get; set; }
        public object Tag { get; set; }
        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set {
                _Enabled = value;
            }

        }
        /// <summary>
        /// True when the item is enabled or when Id is 1, so item 1 reports available even with
        /// Enabled false.
        /// </summary>
        public bool EnabledDemo
        {
            get
            {
                return _Enabled || Id == 1;
            }
        }
        public bool CompradaTienda { get; set; }

        /// <summary>
        /// CompradaTienda starts false in every constructor, and Enabled stays false unless it is
        /// passed in.
        /// </summary>
        public ItemPrueba()
        {
            CompradaTienda = false;
        }
        public ItemPrueba(int Id, string Nombre)
        {
            this.Id = Id;
            this.Nombre = Nombre;
            Checked = false;
            CompradaTienda = false;
        }
        public ItemPrueba(int Id, string Nombre, bool Enabled)
        {
            this.Id = Id;
            this.Nombre = Nombre;
            Checked = false;
            this._Enabled = Enabled;
            CompradaTienda = false;
        }
        public ItemPrueba(int Id, string Nombre, bool Checked, bool Enabled)
        {
            this.Id = Id;
            this.Nombre = Nombre;
            this.Checked = Checked;
            this._Enabled = Enabled;
            CompradaTienda = false;
        }
    }
}
