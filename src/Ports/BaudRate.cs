/*
 * Enums for choosing port type and line speed, with Display names for showing them.
 */
using System.ComponentModel.DataAnnotations;

namespace MsFirmwareUpdater.Ports
{
    public enum ComPortBaud
    {
        [Display(Name = "RS-232")]
        RS232 = 0x0,
        CAN = 0x1
    }

    public enum BaudRate
    {
        /// <summary>
        /// Each value is the rate itself, e.g. 0x1c200 is 115200.
        /// </summary>
        [Display(Name = "115200")]
        _115200 = 0x1c200,
        [Display(Name = "9600")]
        _9600 = 0x2580,
        [Display(Name = "19200")]
        _19200 = 0x4b00
    }
}
