/*
 * Represents one adb device as a bindable object. Its transport id and name come from the device
 * list, and its address, MAC and serial can be filled in later. Each setter raises a notification
 * only on a real change. A name change also notifies isUsb, because isUsb is derived from the
 * name.
 */
using System;

namespace AndroidScreenCast
{
    public class DeviceInfo : ViewModelBase
    {
        private int _transportId;
        private string _deviceName;
        private string _ipAddress;
        private string _macAddress;
        private string _serialNumber;
        private bool _authorized;

        public int transportId { get { return _transportId; } set { if (_transportId == value) return; _transportId = value; OnPropertyChanged("transportId"); } }
        public string deviceName { get { return _deviceName; } set { if (string.Equals(_deviceName, value, StringComparison.Ordinal)) return; _deviceName = value; OnPropertyChanged("isUsb"); OnPropertyChanged("deviceName"); } }
        public string ipAddress { get { return _ipAddress; } set { if (string.Equals(_ipAddress, value, StringComparison.Ordinal)) return; _ipAddress = value; OnPropertyChanged("ipAddress"); } }
        public string macAddress { get { return _macAddress; } set { if (string.Equals(_macAddress, value, StringComparison.Ordinal)) return; _macAddress = value; OnPropertyChanged("macAddress"); } }
        public string serialNumber { get { return _serialNumber; } set { if (string.Equals(_serialNumber, value, StringComparison.Ordinal)) return; _serialNumber = value; OnPropertyChanged("serialNumber"); } }
        public bool authorized { get { return _authorized; } set { if (_authorized == value) return; _authorized = value; OnPropertyChanged("authorized"); } }

        public bool isUsb { get { return !deviceName.Contains(":") || !deviceName.Contains("."); } }

        /// <summary>
        /// authorized starts as false. Devices_L sets it through an object initializer after
        /// construction.
        /// </summary>
        public DeviceInfo(int _transportId, string _deviceName)
        {
            transportId = _transportId;
            deviceName = _deviceName;
        }

        public DeviceInfo(int _transportId, string _deviceName, string _ipAddress, string _macAddress, string _serialNumber) : this(_transportId, _deviceName)
        {
            ipAddress = _ipAddress;
            macAddress = _macAddress;
            serialNumber = _serialNumber;
        }

        public override string ToString()
        {
            // Addresses and serial are left out of this text.
            return string.Format("transportId={0}, deviceName={1}, authorized={2}", transportId, deviceName, authorized);
        }
    }
}
