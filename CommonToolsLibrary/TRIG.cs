/*
 * Detects clock edges. Each write to CLK compares the new level with the one stored by the
 * previous write. When the level changed, it sets the rising or the falling flag; when it did not
 * change, it clears both.
 */
namespace CommonToolsLibrary
{
    public class TRIG
    {
        /// <summary>
        /// 0 means no write yet, so the first write reports no edge; 1 means high, 2 means low.
        /// </summary>
        private byte _LastValue = 0;
        bool _in = false;
        bool _trig_R = false;
        bool _trig_F = false;

        public bool CLK
        {
            get
            {
                return _in;
            }
            set
            {
                _in = value;
                if (_in)
                {
                    _trig_R = (_LastValue == 2);  // clock changes 0 -> 1
                    _trig_F = false;        // clock changes 0 -> 1
                    _LastValue = 1;         // clock value
                }
                else
                {
                    _trig_F = (_LastValue == 1);  // clock changes 1 -> 0
                    _trig_R = false;        // clock changes 1 -> 0
                    _LastValue = 2;         // clock value
                }
            }
        }

        public bool trig_R { get { return _trig_R; } }

        public bool trig_F { get { return _trig_F; } }

    }
}
