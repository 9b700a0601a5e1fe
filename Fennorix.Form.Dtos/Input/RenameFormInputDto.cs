using System;
using System.Collections.Generic;

namespace Fennorix.Form.Dtos.Input
{
    /// <summary>
    /// Only its type is used so far: a pair of the application's mapping profile; no operation of the
    /// form application reads or writes its members yet.
    /// </summary>
    public class RenameFormInputDto
    {
    }
}
