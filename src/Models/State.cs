/*
 * Holds one state as a numeric id and a name.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace LanroMex.Models
{
    public class State
    {
        public int State_ID { get; set; }
        public string State_Name { get; set; }

    }
}
