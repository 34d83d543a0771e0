using System;


namespace MyTools
{
    /// <summary>
    /// Timer ON
    /// To start the timer set the Input property to true
    /// 
    /// After the time has expired the Done property will change to true.
    /// The timer will not restart itself automatically. 
    /// 
    /// If the Input property is set to false or The Stop methode is called then the 
    /// Running and Done property will be set to false
    /// 
    /// </summary>
    public class TOn
    {
        #region  variables

        private bool _running;
        /// <summary>
        /// Times are held in whole milliseconds, so Time = 2.5 stores 2500.
        /// </summary>
        private int _time = 0;
        private int _endTime = 0;
        private bool _in = false;

        #endregion

        #region constructors

        public TOn() { }
        public TOn(double t)
        {
            Time = t;
        }

        #endregion

        #region properties
        /// <summary>
        /// Timer running
        /// read only
        /// </summary>
        public bool Running
        {
            get { return _running; }
        }

        /// <summary>
        /// Set or Reset the timer
        /// true, will set the Running bit and will start the timer calculation
        /// false, the timer will be stopped and the Running and Done bit will be set to false
        /// </summary>
        public bool Input
        {
            get
            {
                return _in;
            }
            set
            {
                _in = value;
                // Input acts only when it differs from Running, so setting true again while
                // running does not restart the period.
                if (_in && !_running) Start();
                if (!_in && _running) Stop();
            }
        }

        /// <summary>
        /// The timer triggers the done property
        /// read only
        /// </summary>
        public bool Done
        {
            get {
                // Done is worked out on each read and is never true unless Running is true. With
                // Time 0 it is true as soon as the timer runs. The third test also reports Done
                // when the end lies more than Time away from now, in either direction.
                if (((_time == 0) ||
                     (_endTime < Environment.TickCount) ||
                     (Math.Abs(_endTime - Environment.TickCount) > _time)) &&
                     (_running))
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// The timer value in seconds
        /// </summary>
        public double Time
        {
            get { return (double)_time/1000; }
            set { _time = Convert.ToInt32(value * 1000); }
        }

        /// <summary>
        /// reaming time in seconds
        /// </summary>
        public int TimeRemaining
        {
            // Division truncates toward zero, so 2999 ms left reads as 2. The value goes negative
            // after expiry. Writes are ignored.
            get { return (int)(_endTime - Environment.TickCount)/1000; }
            set { }
        }

        #endregion

        #region methods

        /// <summary>
        /// Starts the Timer
        /// </summary>
        public void Start()
        {
            // Calling Start directly on a running timer restarts the full period from now.
            _endTime = Environment.TickCount + _time;
            _running = true;
        }

        /// <summary>
        /// Starts the Timer and sets the time in seconds
        /// </summary>
        /// <param name="t"></param>
        public void Start(double t)
        {
            Time = t;
            Start();
        }

        /// <summary>
        /// Resets the Timer 
        /// </summary>
        public void Stop()
        {
            // Done reads false from here on. The end time is kept until the next Start.
            _running = false;
        }

        #endregion
    }

    /// <summary>
    /// Timer ON OFF
    /// The On time is 1 second and the Off time is 0.4 seconds as default
    /// 
    /// To start the timer set the Input property to true
    /// 
    /// After the time has expired the State property will change to true.
    /// The timer will continue running until the Input property is set to false
    /// 
    /// If the Input property is set to false or The Stop methode is called then the 
    /// Running and the State property will be set to false
    /// 
    /// </summary>
    public class TOnOff
    {
        #region variables

        bool _running;

        /// <summary>
        /// On and Off times in milliseconds. The defaults are 1 s and 0.4 s.
        /// </summary>
        int _time1 = 1000;
        int _time2 = 400;
        int _endTime = 0;
        bool _in = false;

        bool _state = false;
        #endregion

        #region Constructors

        public TOnOff() { }
        public TOnOff(double ton, double toff)
        {
            TimeOn = ton;
            TimeOff = toff;
        }

        #endregion

        #region public properties
        /// <summary>
        /// Timer running
        /// read only
        /// </summary>
        public bool Running
        {
            get { return _running; }
        }

        /// <summary>
        /// Set the In bit ot start the timer
        /// read/write
        /// </summary>
        public bool Input
        {
            get
            {
                return _in;
            }
            set {
                _in = value;
                if (_in && !_running) Start();
                if (!_in && _running) Stop();
            }
        }

        /// <summary>
        /// Changes to true after the On time has expired and back to false after the Off time has expired
        /// read only
        /// </summary>
        public bool State
        {
            get
            {
                // State only advances when it is read. After the end time passes, the next read
                // flips it and starts the next phase from that moment. Each phase therefore lasts
                // its time plus the delay until the next read. A false phase lasts TimeOn and a
                // true phase lasts TimeOff, so with the defaults the output is false for 1 s, then
                // true for 0.4 s. A zero time or a stopped timer forces false.
                if (!_running ||
                    _time1 == 0 ||
                    _time2 == 0)
                    _state = false;
                else
                    if (_endTime < Environment.TickCount)
                    {
                        if (_state == true)
                        {
                            _state = false;
                            _endTime = Environment.TickCount + _time1;
                        }
                        else
                        {
                            _state = true;
                            _endTime = Environment.TickCount + _time2;
                        }
                    }

                return _state;
            }
        }

        public double TimeOn
        {
            get { return (double)_time1 / 1000; }
            set { _time1 = Convert.ToInt32(value * 1000); }
        }

        public double TimeOff
        {
            get { return (double)_time2 / 1000; }
            set { _time2 = Convert.ToInt32(value * 1000); }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Starts the timers
        /// </summary>
        public void Start()
        {
            // A second Start while running keeps the current phase and end time.
            if (!_running)
            {
                _endTime = Environment.TickCount + _time1;
                _running = true;
            }
        }

        /// <summary>
        /// Sets the On and Off time in seconds
        /// </summary>
        /// <param name="ton">Time On</param>
        /// <param name="toff">Time Off</param>
        public void Start(double ton,double toff)
        {
            TimeOn = ton;
            TimeOff = toff;
            Start();
        }

        /// <summary>
        /// Stops the timers and resets the state bit
        /// </summary>
        public void Stop()
        {
            // _state is only cleared when State is read while stopped.
            _running = false;
        }
        #endregion
    }
}
