/*
 * Models one entry of an order: a main item in carne plus per-category lists of MenuElem, a combo
 * type and a lifecycle state. calcolaPrezzoElementoInComanda prices the entry, and the prices it
 * uses depend on tipoCombo. The Copia methods duplicate every carried item through MenuElem.copia
 * under a caller-given id, each keeping a different subset of categories. ResetComanda empties the
 * entry in place so the same object can be reused.
 */
using System.Collections.Generic;

namespace SharedObjects;

public class SessioneComanda
{
    public int idElementoInComanda { get; set; }
    public enum STATO
    {
        NUOVA,
        ONGOING,
        CHIUSA
    }
    /// <summary>
    /// Both constructors start an entry as CHIUSA; only the partial copy methods set NUOVA.
    /// </summary>
    public STATO stato { get; set; }
    public int tipoCombo { get; set; }
    public MenuElem carne { get; set; }
    public List<MenuElem> contorni = new List<MenuElem>();
    public List<MenuElem> aggiunte = new List<MenuElem>();
    public List<MenuElem> salse = new List<MenuElem>();
    public List<MenuElem> formaggi = new List<MenuElem>();
    public List<MenuElem> fritture = new List<MenuElem>();
    public List<MenuElem> dolci = new List<MenuElem>();
    public List<MenuElem> speciali = new List<MenuElem>(); 
    public List<MenuElem> bibite = new List<MenuElem>();
    public List<MenuElem> opzioni = new List<MenuElem>();
    /// <summary>
    /// carne is never null after construction; an empty nome with id -1 marks that no main item has
    /// been chosen yet.
    /// </summary>
    public SessioneComanda(int idelemC)
    {
        stato = STATO.CHIUSA;
        carne = new MenuElem();
        carne.nome = "";
        carne.id = -1;
        idElementoInComanda = idelemC;
    }
    /// <summary>
    /// Same defaults as the other constructor, with idElementoInComanda set to 0.
    /// </summary>
    public SessioneComanda()
    {
        stato = STATO.CHIUSA;
        carne = new MenuElem();
        carne.nome = "";
        carne.id = -1;
        idElementoInComanda = 0;
    }
    /// <summary>
    /// A full copy: stato, tipoCombo and all nine lists carry over, with only the id replaced. It
    /// has no try block, so an exception from copia reaches the caller instead of producing null.
    /// </summary>
    public SessioneComanda Copia(int idElemc)
    {
        SessioneComanda sess_out = new SessioneComanda(idElemc);
        sess_out.stato = this.stato;
        sess_out.carne = this.carne.copia();
        sess_out.tipoCombo = this.tipoCombo;
        foreach (MenuElem m in this.contorni)
        {
            sess_out.contorni.Add(m.copia());
        }
         foreach (MenuElem m in this.aggiunte)
        {
            sess_out.aggiunte.Add(m.copia());
        }
         foreach (MenuElem m in this.salse)
        {
            sess_out.salse.Add(m.copia());
        }
         foreach (MenuElem m in this.formaggi)
        {
            sess_out.formaggi.Add(m.copia());
        }
         foreach (MenuElem m in this.fritture)
        {
            sess_out.fritture.Add(m.copia());
        }
         foreach (MenuElem m in this.dolci)
        {
            sess_out.dolci.Add(m.copia());
        }
         foreach (MenuElem m in this.speciali)
        {
            sess_out.speciali.Add(m.copia());
        }
         foreach (MenuElem m in this.bibite)
        {
            sess_out.bibite.Add(m.copia());
        }
         foreach (MenuElem m in this.opzioni)
        {
            sess_out.opzioni.Add(m.copia());
        }
        return sess_out;
    }
    /// <summary>
    /// Contorni never add to the price.
    /// </summary>
    public double calcolaPrezzoElementoInComanda()
    {
        double prezzoOut = 0;
        // With tipoCombo 0, carne and speciali are counted at prezzo. Execution then also enters
        // the else branch below, since 0 is not greater than 0, and adds the prezzo of every other
        // listed category. Example: carne 5.0 and one bibita at 2.0 give 7.0.
        if (this.tipoCombo == 0)//panino
        {
            foreach (MenuElem m in this.speciali)
            {
                prezzoOut += m.prezzo;
            }
            prezzoOut += this.carne.prezzo;
        }
        // With a positive tipoCombo, speciali and bibite use prezzoMenu, while carne and aggiunte
        // use prezzo. Formaggi, fritture, dolci and salse are not counted. Example: one speciale
        // with prezzoMenu 8.5, carne 0 and one aggiunta at 1.0 give 9.5. A negative tipoCombo
        // skips both carne and speciali and takes only the else branch.
        if (this.tipoCombo > 0)
        {
            foreach (MenuElem m in this.speciali)
            {
                prezzoOut += m.prezzoMenu;
            }
            prezzoOut += this.carne.prezzo;
            foreach (MenuElem m in this.aggiunte)
            {
                prezzoOut += m.prezzo;
            }
            foreach (MenuElem m in this.bibite)
            {
                prezzoOut += m.prezzoMenu;
            }
            
        }
        else
        {
            foreach (MenuElem m in this.formaggi)
            {
                prezzoOut += m.prezzo;
            }
             foreach (MenuElem m in this.fritture)
            {
                prezzoOut += m.prezzo;
            }
             foreach (MenuElem m in this.bibite)
            {
                prezzoOut += m.prezzo;
            }
             foreach (MenuElem m in this.dolci)
            {
                prezzoOut += m.prezzo;
            }
             foreach (MenuElem m in this.aggiunte)
            {
                prezzoOut += m.prezzo;
            }
             foreach (MenuElem m in this.salse)
            {
                prezzoOut += m.prezzo;
            }
        }
        // Opzioni are added at prezzo whatever the combo type.
        foreach (MenuElem m in this.opzioni)
        {
            prezzoOut += m.prezzo;
        }
        return prezzoOut;
    }
    /// <summary>
    /// Copies carne, speciali, contorni, aggiunte, formaggi, opzioni, bibite, fritture and dolci
    /// but not salse. tipoCombo is not copied, so the result has tipoCombo 0. Any exception yields
    /// null, so callers must check for it.
    /// </summary>
    public SessioneComanda CopiaPaninoAndBibFriDol(int idElemC)
    {
        try
        {
            SessioneComanda sess_out = new SessioneComanda(idElemC);
            sess_out.stato = SessioneComanda.STATO.NUOVA;
            sess_out.carne = this.carne.copia();
            foreach (MenuElem m in this.speciali)
            {
                sess_out.speciali.Add(m.copia());
            }
            foreach (MenuElem m in this.contorni)
            {
                sess_out.contorni.Add(m.copia());
            }
            foreach (MenuElem m in this.aggiunte)
            {
                sess_out.aggiunte.Add(m.copia());
            }
            foreach (MenuElem m in this.formaggi)
            {
                sess_out.formaggi.Add(m.copia());
            }
            foreach (MenuElem m in this.opzioni)
            {
                sess_out.opzioni.Add(m.copia());
            }
            foreach (MenuElem m in this.bibite)
            {
                sess_out.bibite.Add(m.copia());
            }
            foreach (MenuElem m in this.fritture)
            {
                sess_out.fritture.Add(m.copia());
            }
            foreach (MenuElem m in this.dolci)
            {
                sess_out.dolci.Add(m.copia());
            }
            return sess_out;
        }
        catch (System.Exception)
        {
            return null;
        }
    }
    /// <summary>
    /// Copies carne, tipoCombo, speciali, aggiunte, salse, formaggi, opzioni, fritture and bibite,
    /// leaving contorni and dolci empty; returns null on any exception.
    /// </summary>
    public SessioneComanda CopiaPanino(int idElemC)
    {
        try
        {
            SessioneComanda sess_out = new SessioneComanda(idElemC);
            sess_out.stato = SessioneComanda.STATO.NUOVA;
            sess_out.carne = this.carne.copia();
            sess_out.tipoCombo = this.tipoCombo;
            foreach (MenuElem m in this.speciali)
            {
                sess_out.speciali.Add(m.copia());
            }
            foreach (MenuElem m in this.aggiunte)
            {
                sess_out.aggiunte.Add(m.copia());
            }
            foreach (MenuElem m in this.salse)
            {
                sess_out.salse.Add(m.copia());
            }
            foreach (MenuElem m in this.formaggi)
            {
                sess_out.formaggi.Add(m.copia());
            }
            foreach (MenuElem m in this.opzioni)
            {
                sess_out.opzioni.Add(m.copia());
            }
            foreach (MenuElem m in this.fritture)
            {
                sess_out.fritture.Add(m.copia());
            }            
            foreach (MenuElem m in this.bibite)
            {
                sess_out.bibite.Add(m.copia());
            }
            return sess_out;
        }
        catch (System.Exception)
        {
            return null;
        }
    }
    /// <summary>
    /// Keeps only bibite, fritture and dolci. carne stays the placeholder with id -1 and tipoCombo
    /// stays 0, so the copy is priced through the non-combo branch. Returns null on any exception.
    /// </summary>
    public SessioneComanda Copia_BIB_FRI_DOL(int idElemC)
    {
        try
        {
            SessioneComanda sess_out = new SessioneComanda(idElemC);
            sess_out.stato = SessioneComanda.STATO.NUOVA;
            foreach (MenuElem m in this.bibite)
            {
                sess_out.bibite.Add(m.copia());
            }
            foreach (MenuElem m in this.fritture)
            {
                sess_out.fritture.Add(m.copia());
            }
            foreach (MenuElem m in this.dolci)
            {
                sess_out.dolci.Add(m.copia());
            }
            return sess_out;
        }
        catch (System.Exception)
        {
            return null;
        }
    }
    /// <summary>
    /// Mutates the existing carne object rather than replacing it, so any other holder of that
    /// reference sees the cleared values. tipoCombo and idElementoInComanda are left unchanged.
    /// </summary>
    public void ResetComanda()
    {
        stato = STATO.CHIUSA;
        carne.nome = "";
        carne.id = -1;
        carne.prezzo = 0;
        contorni.Clear();
        aggiunte.Clear();
        salse.Clear();
        formaggi.Clear();
        fritture.Clear();
        dolci.Clear();
        speciali.Clear();
        bibite.Clear();
        opzioni.Clear();
    }
}
