/*
 * Pairs a PouMian number with a flag Glider clears once any frame for it fails.
 */
using System;

using System.Windows;
using System.Windows.Controls;

namespace GarvaNia
{
    public class ShortFrame
    {
        //******************************************fields*************************************
        public int PouMian { get; set; }
        public Boolean NoWarning { get; set; }

    }
}
