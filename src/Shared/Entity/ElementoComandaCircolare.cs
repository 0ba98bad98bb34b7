/*
 * Holds one order's data: a timestamp, a set of flags, an employee name, a total and the list of
 * SessioneComanda entries in the order. It only stores values and has no behavior beyond the
 * defaults its constructor sets.
 */
using System;
using System.Collections.Generic;

namespace SharedObjects;

public class ElementoComandaCircolare
{
    public DateTime data { get; set; }
    public bool visualizzaInCucina { get; set; }
    public bool isCompleta { get; set; }
    public bool isAsporto { get; set; }
    public bool isExternAsporto { get; set; }
    public TipoComanda tipoAsporto { get; set; }
    public bool isZendarenDrive { get; set; }
    public bool isDipendente { get; set; }
    public bool isFiscale { get; set; }
    public bool isPOS { get; set; }
    public bool isFattura { get; set; }
    public string nomeFile { get; set; }
    public string nomeDipendente { get; set; } = "";
    public double totaleScontrinoComanda { get; set; }
    public bool contieneFritti { get; set; }
    public bool contieneFrittiBanco { get; set; }
    public bool contieneDolci { get; set; }
    public string riferimentoExt { get; set; }
    public List<SessioneComanda> listaElementiInComanda { get; set; }

    /// <summary>
    /// The defaults mark the order as complete and fiscal with every other flag off, stamp data
    /// with the local DateTime.Now and start an empty entry list; nomeFile stays null and
    /// tipoAsporto stays at the enum's default value.
    /// </summary>
    public ElementoComandaCircolare()
    {
        isAsporto = false;
        isExternAsporto = false;
        visualizzaInCucina = false;
        isCompleta = true;
        listaElementiInComanda = new List<SessioneComanda>();
        isFiscale = true;
        contieneFritti = false;
        contieneFrittiBanco = false;
        contieneDolci = false;
        riferimentoExt = "";
        isFattura = false;
        data = DateTime.Now;
    }
}
