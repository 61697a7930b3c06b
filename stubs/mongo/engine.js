'use strict';
// Glue between BSON values and mingo for the MongoDB stand-in: converts documents and command
// parts to what mingo works on (every BSON number becomes an exact Num, see num.js), builds a
// mingo context whose $add/$multiply, $sum and $eq understand Num, and runs find,
// aggregate and update (with $inc/$mul done exactly, and $setOnInsert) through mingo.

const { Int32, Double, Long, Decimal128, ObjectId, Binary, UUID } = require('bson');
const { Context, ProcessingMode, evalExpr } = require('mingo/core');
const { Query } = require('mingo/query');
const { Aggregator } = require('mingo/aggregator');
const { updateOne } = require('mingo/updater');
const util = require('mingo/util');
const accumulators = require('mingo/operators/accumulator');
const expressions = require('mingo/operators/expression');
const { Num, add, mul } = require('./num');

// mingo tells equal values apart by toString(); Binary's own decodes the bytes as text, which loses bytes
class Bin extends Binary {
  toString(encoding) { return encoding ? super.toString(encoding) : this.sub_type + ':' + Buffer.from(this.buffer).toString('hex'); }
}

const isPlain = (v) => v !== null && typeof v === 'object' && (v.constructor === Object || Object.getPrototypeOf(v) === null);
const isNum = (v) => v instanceof Num || (typeof v === 'number' && !Number.isNaN(v));

// ---- BSON -> mingo -------------------------------------------------------------------------

// mode 'data': every number becomes a Num; 'expr': int32 literals stay JavaScript numbers
// (indexes, flags, $limit...), other numbers become Num; 'js': every number is a JavaScript number
function fromBson(v, mode = 'data') {
  if (v === null || typeof v !== 'object') {
    if (typeof v === 'number') return mode === 'data' ? Num.from(v) : v;
    return v;
  }
  switch (v._bsontype) {
    case 'Int32': return mode === 'data' ? Num.int(v.value) : v.value;
    case 'Double': return mode === 'js' ? v.value : Num.double(v.value);
    case 'Long': return mode === 'js' ? v.toNumber() : Num.long(v.toBigInt());
    case 'Decimal128': return mode === 'js' ? Number(v.toString()) : Num.decimal(v.toString());
    case 'Binary': return v instanceof UUID || v instanceof Bin ? v : new Bin(v.buffer, v.sub_type);
  }
  if (Array.isArray(v)) return v.map((x) => fromBson(x, mode));
  if (isPlain(v)) {
    const o = {};
    for (const k of Object.keys(v)) o[k] = fromBson(v[k], mode);
    return o;
  }
  return v;
}

const JS_ARGS = new Set(['$size', '$mod', '$type', '$slice', '$bitsAllSet', '$bitsAnySet', '$bitsAllClear', '$bitsAnyClear']);

function fromQuery(q) {
  if (Array.isArray(q)) return q.map((x) => (isPlain(x) ? fromQuery(x) : fromBson(x)));
  if (!isPlain(q)) return fromBson(q);
  const o = {};
  for (const k of Object.keys(q)) {
    const v = q[k];
    if (k === '$expr') o[k] = fromBson(v, 'expr');
    else if (JS_ARGS.has(k)) o[k] = fromBson(v, 'js');
    else if (isPlain(v) || Array.isArray(v)) o[k] = fromQuery(v);
    else o[k] = fromBson(v);
  }
  return o;
}

function fromPipeline(p) {
  return (p || []).map((stage) => {
    const op = Object.keys(stage)[0], v = stage[op];
    switch (op) {
      case '$match': return { $match: fromQuery(v) };
      case '$sort': return { $sort: fromBson(v, 'js') };
      case '$facet': {
        const o = {};
        for (const k of Object.keys(v)) o[k] = fromPipeline(v[k]);
        return { $facet: o };
      }
      case '$lookup': case '$unionWith':
        return isPlain(v) && v.pipeline ? { [op]: { ...fromBson(v, 'expr'), pipeline: fromPipeline(v.pipeline) } } : { [op]: fromBson(v, 'expr') };
      default: return { [op]: fromBson(v, 'expr') };
    }
  });
}

function fromProjection(p) {
  if (!p) return p;
  const o = {};
  for (const k of Object.keys(p)) {
    const v = p[k];
    o[k] = isPlain(v) && v.$elemMatch ? { $elemMatch: fromQuery(v.$elemMatch) } : fromBson(v, 'expr');
  }
  return o;
}

function fromUpdate(u) {
  if (Array.isArray(u)) return fromPipeline(u);
  if (!isOperatorDoc(u)) return fromBson(u);
  const o = {};
  for (const op of Object.keys(u)) {
    const spec = u[op];
    o[op] = {};
    for (const path of Object.keys(spec)) {
      const v = spec[path];
      if ((op === '$push' || op === '$addToSet') && isPlain(v) && '$each' in v) {
        o[op][path] = {};
        for (const m of Object.keys(v)) o[op][path][m] = m === '$each' ? fromBson(v[m]) : fromBson(v[m], 'js');
      } else if (op === '$pull') o[op][path] = isPlain(v) ? fromQuery(v) : fromBson(v);
      else o[op][path] = fromBson(v);
    }
  }
  return o;
}

// ---- mingo -> BSON -------------------------------------------------------------------------

function toBson(v) {
  if (v instanceof Num) {
    switch (v.type) {
      case 'int': return new Int32(v.valueOf());
      case 'long': return Long.fromBigInt(v.bigint);
      case 'double': return new Double(v.valueOf());
      default: return Decimal128.fromString(v.text());
    }
  }
  if (typeof v === 'number') return Number.isInteger(v) && v >= -2147483648 && v <= 2147483647 ? new Int32(v) : new Double(v);
  if (typeof v === 'bigint') return Long.fromBigInt(v);
  if (Array.isArray(v)) return v.map((x) => (x === undefined ? null : toBson(x)));
  if (isPlain(v)) {
    const o = {};
    for (const k of Object.keys(v)) if (v[k] !== undefined) o[k] = toBson(v[k]);
    return o;
  }
  return v;
}

// ---- mingo context with Num-aware operators --------------------------------------------------

const nums = (vals) => vals.filter(isNum).map(Num.from);
const num1 = (v) => (typeof v === 'number' ? Num.from(v) : v);

function $sum(coll, expr, options) {
  if (isNum(expr)) return mul(Num.from(expr), Num.int(coll.length));
  return nums(accumulators.$push(coll, expr, options)).reduce(add, Num.int(0));
}

const args = (obj, expr, options) => {
  const a = evalExpr(obj, expr, options);
  return Array.isArray(a) ? a : [a];
};

function fold(fn) {
  return (obj, expr, options) => {
    const a = args(obj, expr, options);
    if (a.some((x) => x === null || x === undefined)) return null;
    return a.slice(1).reduce((s, x) => fn(s, x), Num.from(a[0]));
  };
}

const comparer = (test) => (obj, expr, options) => {
  const [a, b] = args(obj, expr, options).map(num1);
  return test(a, b);
};

const CONTEXT = Context.init({
  accumulator: { ...accumulators, $sum },
  expression: {
    ...expressions,
    $add: fold(add), $multiply: fold(mul),
    $eq: comparer((a, b) => util.isEqual(a, b) || ((a === null || a === undefined) && (b === null || b === undefined))),
  },
  pipeline: require('mingo/operators/pipeline'),
  projection: require('mingo/operators/projection'),
  query: require('mingo/operators/query'),
  window: require('mingo/operators/window'),
});
const OPTIONS = { context: CONTEXT };

// ---- operations ------------------------------------------------------------------------------

function isOperatorDoc(u) {
  const keys = Object.keys(u || {});
  return keys.length > 0 && keys[0].startsWith('$');
}

function find(docs, filter, { sort, skip, limit, projection } = {}) {
  const query = new Query(filter || {}, OPTIONS);
  let cur = query.find(docs);
  if (sort && Object.keys(sort).length) cur = cur.sort(sort);
  if (skip) cur = cur.skip(skip);
  if (limit) cur = cur.limit(limit);
  const found = cur.all();
  if (!projection || !Object.keys(projection).length) return found;
  // mingo orders projected fields by the projection; MongoDB keeps the document's order
  return query.find(found, projection).all().map((out, i) => {
    const o = {};
    for (const k of Object.keys(found[i])) if (k in out) o[k] = out[k];
    return Object.assign(o, out);
  });
}

function project(doc, projection) {
  if (!doc || !projection || !Object.keys(projection).length) return doc;
  return find([doc], {}, { projection })[0];
}

function aggregate(docs, pipeline, collectionResolver) {
  return new Aggregator(pipeline, { ...OPTIONS, processingMode: ProcessingMode.CLONE_INPUT, collectionResolver }).run(docs);
}

function distinct(docs, key, filter) {
  const values = [];
  for (const d of find(docs, filter)) {
    const v = util.resolve(d, key, { unwrapArray: true });
    if (v === undefined) continue;
    if (Array.isArray(v)) values.push(...v); else values.push(v);
  }
  return util.unique(values);
}

class WriteError extends Error {
  constructor(code, msg) { super(msg); this.code = code; }
}

function getPath(doc, path) {
  let v = doc;
  for (const p of path.split('.')) {
    if (v === null || typeof v !== 'object') return undefined;
    v = v[p];
  }
  return v;
}

// returns { doc, modified } without touching the given document
function applyUpdate(doc, u, { insert = false } = {}) {
  if (Array.isArray(u)) {
    const out = aggregate([doc], u)[0];
    return { doc: out, modified: !util.isEqual(out, doc) };
  }
  if (!isOperatorDoc(u)) {
    if (u._id !== undefined && doc._id !== undefined && !util.isEqual(u._id, doc._id))
      throw new WriteError(66, "After applying the update, the (immutable) field '_id' was found to have been altered");
    const out = doc._id !== undefined ? { _id: doc._id } : {};
    for (const k of Object.keys(u)) if (k !== '_id') out[k] = u[k];
    if (doc._id === undefined && u._id !== undefined) return { doc: { _id: u._id, ...out }, modified: true };
    return { doc: out, modified: !util.isEqual(out, doc) };
  }
  const m = {};
  for (const op of Object.keys(u)) {
    const spec = u[op];
    if (op === '$setOnInsert') {
      if (insert) m.$set = { ...m.$set, ...spec };
      continue;
    }
    if (op === '$inc' || op === '$mul') {
      for (const path of Object.keys(spec)) {
        const by = spec[path];
        if (!isNum(by)) throw new WriteError(14, `Cannot ${op === '$inc' ? 'increment' : 'multiply'} with non-numeric argument: {${path}: ${by}}`);
        const cur = getPath(doc, path);
        if (cur !== undefined && cur !== null && !isNum(cur))
          throw new WriteError(14, `Cannot apply ${op} to a value of non-numeric type. {_id: ${doc._id}} has the field '${path}' of non-numeric type`);
        const val = op === '$inc' ? (cur === undefined || cur === null ? Num.from(by) : add(cur, by)) : mul(cur === undefined || cur === null ? Num.int(0) : cur, by);
        (m.$set = m.$set || {})[path] = val;
      }
      continue;
    }
    m[op] = { ...m[op], ...spec };
  }
  const copy = util.cloneDeep(doc);
  if (!Object.keys(m).length) return { doc: copy, modified: false };
  let res;
  try {
    res = updateOne([copy], {}, m, { cloneMode: 'copy' }, OPTIONS);
  } catch (e) {
    throw new WriteError(e instanceof util.MingoError ? 2 : 14, e.message);
  }
  return { doc: copy, modified: res.modifiedCount > 0 };
}

// the document an upsert inserts: equality fields of the query, then the update
function upsertDoc(query, u) {
  const seed = {};
  const collect = (q) => {
    for (const k of Object.keys(q || {})) {
      const v = q[k];
      if (k === '$and') v.forEach(collect);
      else if (k.startsWith('$')) continue;
      else if (isPlain(v) && Object.keys(v).some((x) => x.startsWith('$'))) { if ('$eq' in v) util.setValue(seed, k, v.$eq); }
      else util.setValue(seed, k, v);
    }
  };
  collect(query);
  let doc;
  if (!Array.isArray(u) && !isOperatorDoc(u)) {
    const id = u._id !== undefined ? u._id : seed._id;
    doc = id !== undefined ? { _id: id } : {};
    for (const k of Object.keys(u)) if (k !== '_id') doc[k] = u[k];
  } else doc = applyUpdate(seed, u, { insert: true }).doc;
  if (doc._id === undefined) doc = { _id: new ObjectId(), ...doc };
  else if (Object.keys(doc)[0] !== '_id') { const { _id, ...rest } = doc; doc = { _id, ...rest }; }
  return doc;
}

// a string key for _id uniqueness: equal values (1, 1.0, NumberDecimal("1.00")) give equal keys
function idKey(v) {
  if (v instanceof Num) return 'n' + v.k;
  if (v === null || v === undefined) return 'z';
  if (typeof v === 'string') return 's' + v;
  if (typeof v !== 'object') return typeof v + String(v);
  if (v instanceof Date) return 'd' + v.getTime();
  if (Array.isArray(v)) return 'a[' + v.map(idKey).join(',') + ']';
  if (isPlain(v)) return 'o{' + Object.keys(v).map((k) => JSON.stringify(k) + ':' + idKey(v[k])).join(',') + '}';
  if (v._bsontype === 'ObjectId') return 'i' + v.toHexString();
  if (v._bsontype === 'Binary') return 'x' + v.sub_type + ':' + Buffer.from(v.buffer).toString('hex');
  return 'u' + v._bsontype + String(v);
}

module.exports = {
  Num, isPlain, fromBson, fromQuery, fromPipeline, fromProjection, fromUpdate, toBson,
  find, project, aggregate, distinct, applyUpdate, upsertDoc, idKey, isOperatorDoc, WriteError,
};
