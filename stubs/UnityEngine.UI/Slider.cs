// Stand-in for the Unity engine (UnityEngine.UI.Slider): a value kept between a minimum and a maximum.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        private float _minValue;
        private float _maxValue = 1f;
        private bool _wholeNumbers;
        private float _value;

        public float minValue
        {
            get { return _minValue; }
            set { _minValue = value; this.value = _value; }
        }

        public float maxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; this.value = _value; }
        }

        public bool wholeNumbers
        {
            get { return _wholeNumbers; }
            set { _wholeNumbers = value; this.value = _value; }
        }

        /// <summary>Clamped to [minValue, maxValue], and rounded when wholeNumbers is on.</summary>
        public virtual float value
        {
            get { return _value; }
            set
            {
                float v = Mathf.Clamp(value, _minValue, _maxValue);
                if (_wholeNumbers)
                    v = Mathf.Round(v);
                _value = v;
            }
        }

        /// <summary>The value as a fraction of the range, 0 to 1.</summary>
        public float normalizedValue
        {
            get
            {
                if (Mathf.Approximately(_minValue, _maxValue))
                    return 0f;
                return Mathf.InverseLerp(_minValue, _maxValue, _value);
            }
            set { this.value = Mathf.Lerp(_minValue, _maxValue, value); }
        }
    }
}
