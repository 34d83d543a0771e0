using System;

namespace RENLAVIA.PD3Ctrl_V3
{
    /// <summary>
    /// Set & Get 하기위해 필요한 정보
    /// type   : PLC 에 저장된 데이터 타입 정보
    /// length : STRING 타입의 경우, PLC에 저장된 길이
    /// </summary>
    public class PLCInfo : Attribute
    {
        /// <summary>
        /// type names the controller data type; length is meaningful only for STRING and stays 0
        /// otherwise.
        /// </summary>
        public string type;
        public int length = 0;

        public PLCInfo(string type)
        {
            this.type = type;
        }
        public PLCInfo(string type, int length)
        {
            this.type = type;
            this.length = length;
        }

    }
}
