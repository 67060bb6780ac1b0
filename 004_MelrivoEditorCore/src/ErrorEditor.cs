/*
 * An editor error type that passes an error code, and optionally one parameter, straight to the
 * ErrorBase constructor.
 */
using Melrivo.DataModel;
using System;

namespace Melrivo.Editor.Core
{
    public class ErrorEditor : ErrorBase
    {

        public ErrorEditor(String code) : base(code)
        {

        }

        public ErrorEditor(String code, String param) : base(code, param)
        {

        }
    }
}
