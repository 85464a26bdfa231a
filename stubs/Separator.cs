// Stand-in for the Inspector decoration [Separator]: it draws a line between field groups in the
// editor and does nothing at run time.
using UnityEngine;

public class SeparatorAttribute : PropertyAttribute { }
