/*
 * Holds one menu item's name, prices, notes, ingredients, category and boolean flags, and copia
 * produces a separate instance with the same values.
 */
using System;

namespace SharedObjects;

public class MenuElem
{
    /// <summary>
    /// New items start with id -1 and with empty note, app-name and ingredient strings, while nome
    /// and categoria start null.
    /// </summary>
    public int id { get; set; } = -1;
    public string nome { get; set; }      
    public double prezzo { get; set; }
    public double prezzoMenu { get; set; }
    public string testoNota { get; set; } = String.Empty;
    public string nomeApp { get; set; } = string.Empty;
    public double aggiuntaPrezzo { get; set; }
    public bool isGF { get; set; }
    public bool alBanco { get; set; }
    public bool isOpzPat { get; set; }
    public string ingredienti { get; set; } = string.Empty;
    public bool isMultiX2 { get; set; }
    public bool isMultiX3 { get; set; }
    public bool isKids { get; set; }
    public bool isSalad { get; set; }
    public bool isHamV2 { get; set; }
    public bool isHamV3 { get; set; }
    public bool noCombo { get; set; }
    public string categoria { get; set; }
    public MenuElem()
    {
        testoNota = String.Empty;
    }
    /// <summary>
    /// Copies every property into a new item, so setting a property on the copy leaves the original
    /// unchanged. A property added to the class but not listed here keeps its default in the copy.
    /// </summary>
    public MenuElem copia()
    {
        return new MenuElem
        {
            id = this.id,
            prezzo = this.prezzo,
            nome = this.nome,
            prezzoMenu = this.prezzoMenu,
            testoNota = this.testoNota,
            nomeApp = this.nomeApp,
            aggiuntaPrezzo = this.aggiuntaPrezzo,
            isGF = this.isGF,
            alBanco = this.alBanco,
            isOpzPat = this.isOpzPat,
            ingredienti = this.ingredienti,
            isMultiX2 = this.isMultiX2,
            isMultiX3 = this.isMultiX3,
            isKids = this.isKids,
            isHamV2 = this.isHamV2,
            isHamV3 = this.isHamV3,
            noCombo = this.noCombo,
            isSalad = this.isSalad,
            categoria = this.categoria
        };
    }
}
