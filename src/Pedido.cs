/*
 * Bundles one server request: URL, form, a script with a function name to go with it, an error
 * text, a receive flag, and a retry count starting at zero.
 */
using UnityEngine;


public class Pedido {

	public string url;
	public WWWForm form;
	public MonoBehaviour script;
	public string function;
	public string error;


	public bool receber;


	public int tentativas;

	public Pedido(string url, WWWForm form, MonoBehaviour script, string function, string error, bool receber){

		tentativas = 0;

		this.url = url;
		this.form = form;
		this.script = script;
		this.function = function;
		this.error = error;
		this.receber = receber;
	}

}
