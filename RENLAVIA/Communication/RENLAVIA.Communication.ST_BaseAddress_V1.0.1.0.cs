namespace RENLAVIA.Communication
{
    /// <summary>
    /// Names a place in controller memory: a unit, an address and a bit or byte offset within it.
    /// ID keys the per-variable settings in the communication object.
    /// </summary>
    public class ST_BaseAddress
    {
        // PLC related
        public int Address { get; set; }
        public int Offset { get; set; }
        public short UnitID { get; set; }



        public int ID { get; set; }

        /// <summary>
        /// Создать базовый адрес в ПЛК без назначенного устройства.
        /// </summary>
        public ST_BaseAddress()
        {
            // -1 marks an address that no unit has been given yet.
            UnitID = -1;
        }

        /// <summary>
        /// Клонирует элемент, чтобы можно было изменить адрес для другого ТОЛЬКО ЧТЕНИЯ.
        /// </summary>
        public ST_BaseAddress Clone()
        {
            // A shallow copy is enough because every member is a value type.
            return (ST_BaseAddress)this.MemberwiseClone();
        }

        /// <summary>
        /// Клонирует элемент, чтобы можно было изменить адрес для другого ТОЛЬКО ЧТЕНИЯ. 
        /// Новый адрес устанавливается к заданной дополнительной адресации..
        /// </summary>
        public ST_BaseAddress Clone(int Offset_Address)
        {
            ST_BaseAddress newBaseAddress = this.Clone();
            // Only Address moves. Offset and UnitID are kept, for example Address 0 with
            // Offset_Address 2 gives 2.
            newBaseAddress.Address += Offset_Address;
            return newBaseAddress;
        }
        /// <summary>
        /// Клонирует элемент, чтобы можно было изменить адрес для другого ТОЛЬКО ЧТЕНИЯ. 
        /// Новый адрес устанавливается к заданной дополнительной адресации, а к офсету прибавляется заданный офсет.
        /// </summary>
        public ST_BaseAddress Clone(int Offset_Address, int newOffset)
        {
            ST_BaseAddress newBaseAddress = this.Clone(Offset_Address);
            // Here the offset is added to the old one, which differs from the Clone of the same
            // name in the other namespace, where it replaces it.
            newBaseAddress.Offset += newOffset;
            return newBaseAddress;
        }
    }
}
