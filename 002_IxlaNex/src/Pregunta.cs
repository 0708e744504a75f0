/*
 * Models one test question with its answers, help entries and photo. From the answers and the
 * owning Test's ModoTest it works out which answer is right, which was chosen, how each answer
 * button is shown, the question colour and whether the question is locked. Answers are numbered
 * from 1, and 0 means none.
 */
using System;
using System.Collections.Generic;
using IxlaNex.WS;

namespace IxlaNex
{
	public class Pregunta
	{
		public Guid Id;
        public String TextoPregunta;
        public Guid Foto;
        public byte [] FotoData;
		
		public Test Test;

        public String UrlImagen
        {
            get
            {
                // An empty Foto Guid means no photo and gives an empty URL; otherwise the image
                // page URL is built from BaseWS.Server and the Guid.
                if (Foto != Guid.Empty)
                    return BaseWS.Server + "/Foto.aspx?Id=" + Foto.ToString();
                else return "";
            }
        }

        public String UrlImagenZoom
        {
            get
            {
                if (Foto != Guid.Empty)
                    return BaseWS.Server + "/Foto.aspx?Id=" + Foto.ToString() + "&Size=H";
                else return "";
            }
        }
 


        /// <summary>
        /// Returns the 1-based position of the first correct answer, or 0 if there is none; with
        /// answers [false, true, false] it gives 2.
        /// </summary>
        public int Correcta
        {
            get 
            {
                for (int i = 0; i < Respuestas.Count; i++)
                {
                    if (Respuestas[i].Correcta) return i + 1;
                }
                return 0;
            }
        }

        public int Respondio
        {
            get
            {
                for (int i = 0; i < Respuestas.Count; i++)
                {
                    if (Respuestas[i].Respondida) return i + 1;
                }
                return 0;
            }
            // Clears every Respondida flag and then marks only answer number value; value must be
            // between 1 and Respuestas.Count, or the indexer throws after the flags have been
            // cleared.
            set
            {
                for (int i = 0; i < Respuestas.Count; i++)
                {
                    Respuestas[i].Respondida = false;
                }
                Respuestas[value - 1].Respondida = true;
            }
        }


		public List<Respuesta> Respuestas = new List<Respuesta>();
        public List<Ayuda> Ayudas = new List<Ayuda>();

        public List<object> Botones = new List<object>();
 
        /// <summary>
        /// Creating a question also adds it to the Test's Preguntas list.
        /// </summary>
        public Pregunta(Test Test)
		{
            this.Test = Test;
            Test.Preguntas.Add(this);
 		}




        public bool TieneAyuda
        {
            get { return Ayudas.Count > 0 && Test.ModoTest != ModoTest.Examen; }
        }

        /// <summary>
        /// With no answer chosen and no answer marked correct, both sides are 0 and this is true.
        /// </summary>
        public bool Acertada
        {
            get { return Respondio == Correcta; }
        }

        public bool Contestada
        {
            get { return Respondio > 0; }
        }

        /// <summary>
        /// Example outside Examen with Correcta 3 and Respondio 1: button 1 gives Errada, button 3
        /// gives Correcta and button 2 gives Nada; in Examen only button 1 gets Respondido.
        /// </summary>
        public EstadoBoton Estado(int NumeroBoton)
        {

            EstadoBoton estado = EstadoBoton.Nada;

            if (Test.ModoTest == ModoTest.Examen)
            {
                if (NumeroBoton == Respondio) estado = EstadoBoton.Respondido;
            }
            else
            {
                if (NumeroBoton == Respondio)
                {
                    if (Respondio == Correcta)
                        estado = EstadoBoton.Acertada;
                    else
                        estado = EstadoBoton.Errada;
                }
                else
                {
                    if (NumeroBoton == Correcta)
                    {
                        if (Test.ModoTest == ModoTest.Repaso || Respondio > 0)
                        {
                            estado = EstadoBoton.Correcta;
                        }
                    }
                }
            }
            return estado;
        }

        public string ColorPregunta
        {
            get
            {
                // Unanswered questions keep this value; answered ones get one value in Examen, and
                // otherwise one value for right and another for wrong.
                string Color = "#B4242424";
                if (Respondio > 0)
                {
                    if (Test.ModoTest == ModoTest.Examen) Color = "#B40404D4";
                    else if (Respondio == Correcta) Color = "#B404D404";
                    else Color = "#B4D40404";
                }
                return Color;
            }
        }

        public bool Bloquedo
        {
            // Locked once answered outside Examen, and always locked in Repaso.
            get { return (Respondio != 0 && Test.ModoTest != ModoTest.Examen) || Test.ModoTest == ModoTest.Repaso; }
        }
    }
}
